/*
 * Drives a remote integration server over HTTP and maps between the connector's endpoint and
 * database types and the server's channel types. Every operation except CallServiceGET first calls
 * Login, which returns the session cookie from the Set-Cookie header. It then sends that cookie on
 * a fresh request with the same fixed User-Agent and Accept headers. Responses are read as UTF-8,
 * and JSON bodies are deserialized with JavaScriptSerializer into DashboardData, ChannelStatusData
 * or InitEditorResult. Login failures always surface as IguanaException, while RemoveChannel,
 * InitEditor, InsertCode and CreateMilestone log errors raised while getting their own responses
 * instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web.Script.Serialization;
using System.Web;
using Almevan.Connectors.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation.Util
{
    /// <summary>
    /// All members are static and there are no fields, so no session is kept between calls and each
    /// operation performs its own login.
    /// </summary>
    public class IguanaApiUtil
    {
        /// <summary>
        /// Logs passed parameters to get a cookies container. Server is List as a Client and is not expecting URL Encoded data
        /// Data is passed, which is not a safe string and is suppose to be URL Encoded
        /// Server eventually decodes it
        /// The username and password are URL Encoded before being passed in.
        /// this might be security breach
        /// </summary>
        public static string Login(string url, string username, string password)
        {
            // Login either sets this inside the try block or throws, so it never returns null.
            string cookies = null;

            // url is used as the base with "/login.html" appended, so a url ending in "/" produces
            // a double slash in the path.
            string loginUri = string.Format("{0}/login.html?username={1}&password={2}", url, HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password));
            HttpWebRequest loginRequest = WebRequest.Create(loginUri) as HttpWebRequest;
            loginRequest.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
            loginRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            loginRequest.Method = "GET";

            try
            {
                // For a non-success status code, GetResponse throws WebException, which is how a
                // rejected login reaches the first catch.
                using (WebResponse loginResponse = loginRequest.GetResponse())
                {
                    string cookiesResponse = loginResponse.Headers["Set-Cookie"];
                    // Keeps only the name=value pair before the first ';' and drops the cookie
                    // attributes, so "sid=ab12; Path=/" becomes "sid=ab12". Without a Set-Cookie
                    // header the result is an empty string, not null.
                    cookies = cookiesResponse != null ? cookiesResponse.Split(';')[0].Trim() : string.Empty;
                }
            }
            catch (WebException exc)
            {
                ConnectorUtil.LogMessage(LogType.Error, "Unable to log to Iguana " + exc.Message, exc);
                IguanaExceptionType iguanaExceptionType = IguanaExceptionType.UnreachableServer;
                // The status is recognized only by matching the exception message text. Any other
                // web failure, such as a timeout or a name-resolution error, is reported as
                // UnreachableServer.
                if (!string.IsNullOrEmpty(exc.Message) && exc.Message.Contains("(401) Unauthorized"))
                {
                    iguanaExceptionType = IguanaExceptionType.Unauthorized;
                }
                throw new IguanaException(exc.Message, exc, iguanaExceptionType);
            }
            catch (Exception exc)
            {
                // Any other failure while getting or reading the response is wrapped as Other, and
                // the original exception is kept as the inner exception.
                ConnectorUtil.LogMessage(LogType.Error, "Unable to log to Iguana " + exc.Message, exc);
                throw new IguanaException(exc.Message, exc, IguanaExceptionType.Other);
            }

            return cookies;
        }


        /// <summary>
        /// Creates a channel with a single GET whose fixed query also asks the server to start it
        /// automatically at logging level 1. The response body is not inspected, so only an
        /// exception from GetResponse signals failure, and that exception propagates to the caller.
        /// </summary>
        public static void CreateChannel(string url, string username, string password, string channelName, string channelDescription, FromChannelType fromChannelType, ToChannelType toChannelType, List<KeyValuePair<string, string>> options)
        {
            string cookies = Login(url, username, password);

            // Login returns a string or throws, so this branch is taken whenever login succeeded.
            if (cookies != null)
            {
                // The enum values are turned into the server's type strings by FromChannelTypeUtil
                // and ToChannelTypeUtil before URL encoding.
                string requestUri = string.Format("{0}/channel.html?Channel={1}&Description={2}&SourceType={3}&DestinationType={4}&Action.AddChannel=Create&Action=AddChannel&StartAutomatically=on&LoggingLevel=1", url, HttpUtility.UrlEncode(channelName), HttpUtility.UrlEncode(channelDescription), HttpUtility.UrlEncode(FromChannelTypeUtil.GetValue(fromChannelType)), HttpUtility.UrlEncode(ToChannelTypeUtil.GetValue(toChannelType)));
                if (options != null)
                {
                    foreach (KeyValuePair<string, string> pair in options)
                    {
                        // Keys are appended as given and only values are URL-encoded, so keys must
                        // already be valid query names. Duplicate keys are all sent, in list
                        // order, after the fixed parameters.
                        requestUri = string.Format("{0}&{1}={2}", requestUri, pair.Key, HttpUtility.UrlEncode(pair.Value));
                    }
                }

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                // The session cookie from Login is what authorizes this request.
                request.Headers.Add("Cookie", cookies);

                // The empty using block sends the request and disposes the response without
                // reading it.
                using (WebResponse response = request.GetResponse())
                {
                }
            }
        }

        /// <summary>
        /// Returns null when the response body is empty. Network, HTTP and JSON errors all
        /// propagate to the caller.
        /// </summary>
        public static DashboardData GetDashboardData(string url, string username, string password)
        {
            DashboardData data = null;
            string cookies = Login(url, username, password);

            if (cookies != null)
            {
                string requestUri = string.Format("{0}/dashboard_data", url);

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                request.Headers.Add("Cookie", cookies);

                using (WebResponse response = request.GetResponse())
                {
                    StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    string result = readStream.ReadToEnd();

                    if (!string.IsNullOrEmpty(result))
                    {
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        // Lifts the serializer's default JSON length limit so that a large
                        // dashboard response still deserializes.
                        serializer.MaxJsonLength = int.MaxValue;
                        data = serializer.Deserialize<DashboardData>(result);
                    }
                }
            }

            return data;
        }

        public static ChannelStatusData GetChannelStatusData(string url, string username, string password, string channelGuid)
        {
            ChannelStatusData data = null;
            string cookies = Login(url, username, password);

            if (cookies != null)
            {
                // channelGuid is inserted into the query without URL encoding.
                string requestUri = string.Format("{0}/channel_status_data.html?Channel.Guid={1}", url, channelGuid);

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                request.Headers.Add("Cookie", cookies);

                using (WebResponse response = request.GetResponse())
                {
                    StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    string result = readStream.ReadToEnd();

                    if (!string.IsNullOrEmpty(result))
                    {
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        serializer.MaxJsonLength = int.MaxValue;
                        // Trim strips every leading and trailing '(' and ')' character, so a body
                        // of "({...})" becomes "{...}" before it is deserialized.
                        data = serializer.Deserialize<ChannelStatusData>(result.Trim('(', ')'));
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Sends an unauthenticated GET to url + "/" + argument and returns the raw body as a
        /// string. argument is used unchanged, so any query text in it must already be encoded, and
        /// errors propagate to the caller.
        /// </summary>
        public static string CallServiceGET(string url, string argument)
        {
            string data = null;
            string requestUri = string.Format("{0}/{1}", url, argument);

            HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
            request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
            request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            request.Method = "GET";

            using (WebResponse response = request.GetResponse())
            {
                StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                data = readStream.ReadToEnd();
            }

            return data;
        }

        /// <summary>
        /// Reports success only as a non-empty response body. Errors from the removal request are
        /// logged and yield false, but a failed Login still throws, because it runs outside the
        /// try.
        /// </summary>
        public static bool RemoveChannel(string url, string username, string password, string channelName)
        {
            bool isDeleted = false;
            string cookies = Login(url, username, password);

            if (cookies != null)
            {
                // channelName is inserted without URL encoding.
                string requestUri = string.Format("{0}/channel_remove?Channel={1}", url, channelName);

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                request.Headers.Add("Cookie", cookies);

                try
                {
                    using (WebResponse response = request.GetResponse())
                    {
                        StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        string result = readStream.ReadToEnd();

                        if (!string.IsNullOrEmpty(result))
                        {
                            isDeleted = true;
                        }
                    }

                }
                catch (Exception exc)
                {
                    ConnectorUtil.LogMessage(LogType.Error, string.Format("An error occurred while removing the channel: {0}", channelName), exc);

                }
            }

            return isDeleted;
        }

        /// <summary>
        /// Makes two requests in sequence with one session cookie: init_editor returns JSON whose
        /// EditorGuid is then required by annotation_info2. The second request runs only if the
        /// first produced a non-empty EditorGuid. Every failure is logged rather than thrown,
        /// except a failure in Login.
        /// </summary>
        public static void InitEditor(string url, string username, string password, string mapperGuid)
        {
            string cookies = Login(url, username, password);

            if (cookies != null)
            {

                // Stays empty if the first request fails, returns an empty body, or returns JSON
                // with no EditorGuid; an empty value selects the "not found" log below.
                string editorGuid = string.Empty;
                string requestUri = string.Format("{0}/init_editor?ChannelGuid={1}", url, mapperGuid);

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                request.Headers.Add("Cookie", cookies);

                try
                {
                    using (WebResponse response = request.GetResponse())
                    {
                        StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        string result = readStream.ReadToEnd();

                        if (!string.IsNullOrEmpty(result))
                        {
                            JavaScriptSerializer serializer = new JavaScriptSerializer();
                            serializer.MaxJsonLength = int.MaxValue;
                            InitEditorResult initEditorResult = serializer.Deserialize<InitEditorResult>(result);

                            if (initEditorResult != null)
                            {
                                editorGuid = initEditorResult.EditorGuid;
                            }
                        }
                    }

                }
                catch (Exception exc)
                {
                    ConnectorUtil.LogMessage(LogType.Error, string.Format("Unable to get EditorGuid for Channel: {0}", mapperGuid), exc);
                }


                if (!string.IsNullOrEmpty(editorGuid))
                {
                    // Apart from the two GUIDs, every query parameter is a fixed value.
                    requestUri = string.Format("{0}/annotation_info2?LuaFileName=main&EditorGuid={1}&ChannelGuid={2}&SampleDataIndex=1&ScriptRunnerTask=%231%3A+post+%231", url, editorGuid, mapperGuid);

                    request = WebRequest.Create(requestUri) as HttpWebRequest;
                    request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                    request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                    request.Method = "GET";
                    request.Headers.Add("Cookie", cookies);

                    try
                    {
                        using (WebResponse response = request.GetResponse())
                        {
                            StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                            // Reads the body to its end before the response is disposed; the
                            // content is discarded and only the call itself matters.
                            readStream.ReadToEnd();
                        }
                    }
                    catch (Exception exc)
                    {
                        ConnectorUtil.LogMessage(LogType.Error, string.Format("An error occurred while initializing the Editor: {0}", mapperGuid), exc);
                    }
                }
                else
                {
                    ConnectorUtil.LogMessage(LogType.Error, string.Format("EditorGuid not found for Channel: {0}", mapperGuid));
                }
            }
        }

        /// <summary>
        /// Uploads code as a .lua file for the channel identified by mapperGuid through a multipart
        /// POST, and returns true when the server answers with a non-empty body. Failures while
        /// getting the response are logged and return false. Failures while writing the body throw
        /// IguanaException from AddAttachment, because that call sits before the try.
        /// </summary>
        public static bool InsertCode(string url, string username, string password, string mapperGuid, string fileName, string code)
        {
            bool isInserted = false;

            string cookies = Login(url, username, password);

            if (cookies != null)
            {
                string requestUri = string.Format("{0}/ajax_file_upload", url);

                // The boundary is a dash prefix plus the first 12 digits of the current tick
                // count. Any real clock value has far more than 12 tick digits, so Substring(0,
                // 12) always has enough characters.
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString().Substring(0, 12);
                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "POST";
                // This exact boundary string must also delimit the parts that AddAttachment writes
                // into the body.
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                request.Headers.Add("Cookie", cookies);

                // Must run before GetResponse, because the body has to be written and its stream
                // closed before the request is sent.
                AddAttachment(request, boundary, mapperGuid, fileName, code);

                try
                {
                    using (WebResponse response = request.GetResponse())
                    {
                        StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        string result = readStream.ReadToEnd();

                        if (!string.IsNullOrEmpty(result))
                        {
                            isInserted = true;
                        }
                    }
                }
                catch (Exception exc)
                {
                    ConnectorUtil.LogMessage(LogType.Error, string.Format("An error occurred while removing the channel: {0}", mapperGuid), exc);

                }
            }
            return isInserted;
        }

        /// <summary>
        /// Saves a milestone for a channel with one GET. milestoneName and mapperGuid go into the
        /// query without URL encoding, and the response body is read and ignored. Request errors
        /// are logged, not thrown.
        /// </summary>
        public static void CreateMilestone(string url, string username, string password, string milestoneName, string mapperGuid)
        {
            string cookies = Login(url, username, password);

            if (cookies != null)
            {

                // FileLabels is a fixed value that is already URL-encoded and names two labels.
                string requestUri = string.Format("{0}/source_control?RequestType=save_milestone&FileLabels=main%0Aproject+settings&MilestoneName={1}&ChannelGuid={2}", url, milestoneName, mapperGuid);

                HttpWebRequest request = WebRequest.Create(requestUri) as HttpWebRequest;
                request.UserAgent = "Mozilla/4.0+(compatible;+MSIE+6.0;+Windows+NT+5.1;+.NET+CLR+1.1.4322)";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.Method = "GET";
                request.Headers.Add("Cookie", cookies);

                try
                {
                    using (WebResponse response = request.GetResponse())
                    {
                        StreamReader readStream = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                        readStream.ReadToEnd();
                    }

                }
                catch (Exception exc)
                {
                    ConnectorUtil.LogMessage(LogType.Error, string.Format("An error occurred while creating milestone the channel: {0}", mapperGuid), exc);
                }
            }
        }

        /// <summary>
        /// Maps an endpoint type to a source channel type, falling back to LLPListener for any
        /// unlisted input. Together with GetEndPointType(FromChannelType) it round-trips the seven
        /// listed values.
        /// </summary>
        public static FromChannelType GetFromChannelType(BaseDataflowSegmentItemType sourceType)
        {
            switch (sourceType)
            {
                case BaseDataflowSegmentItemType.Database:
                    return FromChannelType.FromDatabase;
                case BaseDataflowSegmentItemType.Filesystem:
                    return FromChannelType.FromFile;
                case BaseDataflowSegmentItemType.HTTPS:
                    return FromChannelType.FromHTTPS;
                case BaseDataflowSegmentItemType.LLPListener:
                    return FromChannelType.LLPListener;
                case BaseDataflowSegmentItemType.Plugin:
                    return FromChannelType.FromPlugin;
                case BaseDataflowSegmentItemType.Channel:
                    return FromChannelType.FromChannel;
                case BaseDataflowSegmentItemType.Translator:
                    return FromChannelType.FromTranslator;
                default:
                    return FromChannelType.LLPListener;
            }
        }

        /// <summary>
        /// Destination counterpart of GetFromChannelType: an LLPListener endpoint becomes an
        /// LLPClient destination. GetEndPointType(ToChannelType) maps LLPClient back to
        /// LLPListener, so the seven listed values round-trip, and unlisted inputs default to
        /// LLPClient.
        /// </summary>
        public static ToChannelType GetToChannelType(BaseDataflowSegmentItemType destinationType)
        {
            switch (destinationType)
            {
                case BaseDataflowSegmentItemType.Translator:
                    return ToChannelType.ToTranslator;
                case BaseDataflowSegmentItemType.Database:
                    return ToChannelType.ToDatabase;
                case BaseDataflowSegmentItemType.Filesystem:
                    return ToChannelType.ToFile;
                case BaseDataflowSegmentItemType.LLPListener:
                    return ToChannelType.LLPClient;
                case BaseDataflowSegmentItemType.Plugin:
                    return ToChannelType.ToPlugin;
                case BaseDataflowSegmentItemType.HTTPS:
                    return ToChannelType.ToHTTPS;
                case BaseDataflowSegmentItemType.Channel:
                    return ToChannelType.ToChannel;
                default:
                    return ToChannelType.LLPClient;
            }
        }


        /// <summary>
        /// Inverse of GetFromChannelType; any unlisted source type maps to LLPListener.
        /// </summary>
        public static BaseDataflowSegmentItemType GetEndPointType(FromChannelType fromChannelType)
        {
            switch (fromChannelType)
            {
                case FromChannelType.LLPListener:
                    return BaseDataflowSegmentItemType.LLPListener;
                case FromChannelType.FromDatabase:
                    return BaseDataflowSegmentItemType.Database;
                case FromChannelType.FromFile:
                    return BaseDataflowSegmentItemType.Filesystem;
                case FromChannelType.FromPlugin:
                    return BaseDataflowSegmentItemType.Plugin;
                case FromChannelType.FromHTTPS:
                    return BaseDataflowSegmentItemType.HTTPS;
                case FromChannelType.FromChannel:
                    return BaseDataflowSegmentItemType.Channel;
                case FromChannelType.FromTranslator:
                    return BaseDataflowSegmentItemType.Translator;
                default:
                    return BaseDataflowSegmentItemType.LLPListener;
            }
        }


        /// <summary>
        /// Inverse of GetToChannelType, including LLPClient back to LLPListener; unlisted values
        /// also map to LLPListener.
        /// </summary>
        public static BaseDataflowSegmentItemType GetEndPointType(ToChannelType toChannelType)
        {
            switch (toChannelType)
            {
                case ToChannelType.ToTranslator:
                    return BaseDataflowSegmentItemType.Translator;
                case ToChannelType.ToDatabase:
                    return BaseDataflowSegmentItemType.Database;
                case ToChannelType.LLPClient:
                    return BaseDataflowSegmentItemType.LLPListener;
                case ToChannelType.ToFile:
                    return BaseDataflowSegmentItemType.Filesystem;
                case ToChannelType.ToPlugin:
                    return BaseDataflowSegmentItemType.Plugin;
                case ToChannelType.ToHTTPS:
                    return BaseDataflowSegmentItemType.HTTPS;
                case ToChannelType.ToChannel:
                    return BaseDataflowSegmentItemType.Channel;
                default:
                    return BaseDataflowSegmentItemType.LLPListener;
            }
        }

        /// <summary>
        /// Any unlisted database type, including Other, falls back to ODBC_MS_SQL_Server.
        /// </summary>
        public static DatabaseAPI GetDatabaseApi(BaseDatabaseType databaseType)
        {
            switch (databaseType)
            {
                case BaseDatabaseType.MSSQL:
                    return DatabaseAPI.ODBC_MS_SQL_Server;
                case BaseDatabaseType.MySQL:
                    return DatabaseAPI.MySQL;
                case BaseDatabaseType.Oracle:
                    return DatabaseAPI.ODBC_Oracle;
                case BaseDatabaseType.PostgreSQL:
                    return DatabaseAPI.ODBC_PostgreSQL;
                default:
                    return DatabaseAPI.ODBC_MS_SQL_Server;
            }
        }


        /// <summary>
        /// Matches exact, case-sensitive display names. Any other string, including null, yields
        /// Other, so passing the result to GetDatabaseApi gives ODBC_MS_SQL_Server.
        /// </summary>
        public static BaseDatabaseType GetDatabaseType(string databaseType)
        {
            switch (databaseType)
            {
                case "ODBC - MS SQL Server":
                    return BaseDatabaseType.MSSQL;
                case "MySQL":
                    return BaseDatabaseType.MySQL;
                case "ODBC - Oracle":
                    return BaseDatabaseType.Oracle;
                case "ODBC - PostgreSQL":
                    return BaseDatabaseType.PostgreSQL;
                default:
                    return BaseDatabaseType.Other;
            }
        }

        /// <summary>
        /// Writes a multipart/form-data body of five parts to the request stream: the code as field
        /// NewFile with file name fileName + ".lua", then ChannelGuid, FileLabel, FileType set to
        /// "lua" and AFUlocation. The body ends with the boundary followed by a trailing "--".
        /// </summary>
        private static void AddAttachment(HttpWebRequest request, string boundary, string mapperGuid, string fileName, string content)
        {
            Stream dataStream = request.GetRequestStream();
            try
            {
                StringBuilder strb = new StringBuilder();
                // The body starts with a blank line before the first boundary. AppendLine ends
                // each line with Environment.NewLine.
                strb.AppendLine();
                strb.AppendLine("--" + boundary);
                strb.AppendLine(string.Format("Content-Disposition: form-data; name=\"NewFile\"; filename=\"{0}.lua\"", fileName));
                strb.AppendLine("Content-Type: application/octet-stream");
                strb.AppendLine();
                // The code is written verbatim, so it must not contain a line that matches the
                // boundary.
                strb.AppendLine(content);
                strb.AppendLine();
                strb.AppendLine("--" + boundary);
                strb.AppendLine("Content-Disposition: form-data; name=\"ChannelGuid\"");
                strb.AppendLine();
                strb.AppendLine(mapperGuid);
                strb.AppendLine("--" + boundary);
                strb.AppendLine("Content-Disposition: form-data; name=\"FileLabel\"");
                strb.AppendLine();
                strb.AppendLine(fileName);
                strb.AppendLine("--" + boundary);
                strb.AppendLine("Content-Disposition: form-data; name=\"FileType\"");
                strb.AppendLine();
                strb.AppendLine("lua");
                strb.AppendLine("--" + boundary);
                strb.AppendLine("Content-Disposition: form-data; name=\"AFUlocation\"");
                strb.AppendLine();
                strb.AppendLine("/upload_project_file");
                strb.AppendLine("--" + boundary + "--");

                // The whole body is built and encoded as UTF-8 in one pass, so it is held in
                // memory in full before writing.
                byte[] data = Encoding.UTF8.GetBytes(strb.ToString());
                dataStream.Write(data, 0, data.Length);
                // Closing the stream completes the body; InsertCode requests the response only
                // after this returns.
                dataStream.Close();

            }
            catch (Exception exc)
            {
                ConnectorUtil.LogMessage(LogType.Error, "Unable to add attachment", exc);
                // Any write failure is logged and rethrown as IguanaException, with the original
                // exception kept as the inner exception.
                throw new IguanaException(exc.Message, exc);
            }
        }
    }
}
