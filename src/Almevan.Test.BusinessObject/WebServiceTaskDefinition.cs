/*
 * Describes one web service call in a test scenario: SOAP or REST type, connection choice, URI,
 * SOAP action or HTTP method, request body, headers and query parameters. It stamps out
 * WebServiceTaskExecution objects from these settings, rebuilds a definition from an execution,
 * searches its text fields for a pattern, and round-trips through XML. Reading XML fills a
 * temporary instance through ScenarioSuiteReaderUtil, and CopyProperties then moves its values
 * into this one, the same routine the copy constructor uses. Headers go through their Copy method
 * and query parameters through the WebServiceQueryParam copy constructor, item by item, wherever
 * one object is built from another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class WebServiceTaskDefinition : BaseTaskDefinition
    {
        /// <summary>
        /// Names for the XML attributes and elements written by WriteXml; Uri and Request's names
        /// also label their pattern-match results.
        /// </summary>
        public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";
        public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
        public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
        public const string XML_ATTRIBUTE_URI = "Uri";
        public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";
        public const string XML_ATTRIBUTE_HTTP_METHOD = "HttpMethod";
        public const string XML_ELEMENT_REQUEST = "Request";
        public const string XML_ELEMENT_HEADER = "Header";
        public const string XML_ELEMENT_QUERY_PARAM = "QueryParam";

        /// <summary>
        /// Both backing lists stay null until the Headers or QueryParams getter first runs.
        /// </summary>
        private List<WebServiceHeader> _headers;
        private List<WebServiceQueryParam> _queryParams;

        /// <summary>
        /// New definitions start on the default connection; the copy constructor instead takes this
        /// value from its source.
        /// </summary>
        public WebServiceTaskDefinition()
        {
            UseDefaultConnection = true;
        }

        public WebServiceTaskDefinition(WebServiceTaskDefinition copy)
        {
            CopyProperties(copy, true);
        }

        public override TestElementType Type => TestElementType.WebServiceTask;

        public WebServiceType WebServiceType { get; set; }

        public bool UseDefaultConnection { get; set; }

        public string NetworkConnectionId { get; set; }

        public string Uri { get; set; }

        public string SOAPAction { get; set; }

        public HttpMethodType HttpMethod { get; set; }

        public string Request { get; set; }

        public List<WebServiceHeader> Headers
        {
            get => _headers ?? (_headers = new List<WebServiceHeader>());
            set => _headers = value;
        }

        /// <summary>
        /// False when the list was never created or is empty; the field is tested first, so
        /// checking does not allocate a list.
        /// </summary>
        public bool ContainsHeader => _headers != null && Headers.Count > 0;

        public List<WebServiceQueryParam> QueryParams
        {
            get => _queryParams ?? (_queryParams = new List<WebServiceQueryParam>());
            set => _queryParams = value;
        }

        public bool ContainsQueryParam => _queryParams.IsNotEmpty();

        public override BaseTaskDefinition Copy()
        {
            return new WebServiceTaskDefinition(this);
        }

        public override BaseTaskExecution CreateTaskExecution(string actionExecutionId)
        {
            // The execution gets the current scalar settings, including validation, specification,
            // expected message count and log settings from the base definition.
            var taskExecution = new WebServiceTaskExecution(actionExecutionId)
            {
                ValidationType = ValidationType,
                SpecificationId = SpecificationId,
                ExpectedMessageCount = ExpectedMessageCount,
                WebServiceType = WebServiceType,
                UseDefaultConnection = UseDefaultConnection,
                NetworkConnectionId = NetworkConnectionId,
                Uri = Uri,
                SOAPAction = SOAPAction,
                HttpMethod = HttpMethod,
                Request = Request,
                LogsFilePath = LogsFilePath,
                LogsFileAppend = LogsFileAppend,
                LogsFileEncoding = LogsFileEncoding
            };
            // Lists are filled only when the definition has items, leaving the execution's own
            // lists untouched otherwise.
            if (ContainsHeader)
            {
                taskExecution.Headers.AddRange(Headers.Select(entry => entry.Copy()));
            }

            if (ContainsQueryParam)
            {
                taskExecution.QueryParams.AddRange(QueryParams.Select(x => new WebServiceQueryParam(x)));
            }
            if (ContainsValidation)
            {
                // Each validation becomes a separate instantiated copy through
                // CreateInstantiatedValidation.
                taskExecution.Validations.AddRange(Validations.Select(entry => entry.CreateInstantiatedValidation<Validation>()));
            }
            // The new execution is also recorded in this definition's TaskExecutions before it is
            // returned, so calling this twice adds two entries.
            TaskExecutions.Add(taskExecution);
            return taskExecution;
        }

        public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
        {
            var newTaskDefinition = new WebServiceTaskDefinition();
            // Shared base properties are copied first; the web service fields follow only when the
            // execution is a WebServiceTaskExecution, otherwise the result keeps the constructor
            // defaults, with UseDefaultConnection true.
            CopyTaskExecutionProperties(newTaskDefinition, taskExecution);

            if (taskExecution is WebServiceTaskExecution webServiceTaskExecution)
            {
                newTaskDefinition.WebServiceType = webServiceTaskExecution.WebServiceType;
                newTaskDefinition.UseDefaultConnection = webServiceTaskExecution.UseDefaultConnection;
                newTaskDefinition.NetworkConnectionId = webServiceTaskExecution.NetworkConnectionId;
                newTaskDefinition.Uri = webServiceTaskExecution.Uri;
                newTaskDefinition.SOAPAction = webServiceTaskExecution.SOAPAction;
                newTaskDefinition.HttpMethod = webServiceTaskExecution.HttpMethod;
                newTaskDefinition.Request = webServiceTaskExecution.Request;

                if (webServiceTaskExecution.ContainsHeader)
                {
                    newTaskDefinition.Headers.AddRange(webServiceTaskExecution.Headers.Select(entry => entry.Copy()));
                }

                if (webServiceTaskExecution.ContainsQueryParam)
                {
                    newTaskDefinition.QueryParams.AddRange(webServiceTaskExecution.QueryParams.Select(x => new WebServiceQueryParam(x)));
                }
            }

            return newTaskDefinition;
        }

        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
        {
            var args = new List<ObjectPropertyMatchPatternArgs>();

            // Null or empty Uri and Request are skipped; each hit records this definition and the
            // XML name as its property.
            if (!string.IsNullOrEmpty(Uri))
            {
                args.AddIfNotNull(GetPropertyMatchArgOrDefault(Uri, pattern, useRegex, this, XML_ATTRIBUTE_URI));
            }

            if (!string.IsNullOrEmpty(Request))
            {
                args.AddIfNotNull(GetPropertyMatchArgOrDefault(Request, pattern, useRegex, this, XML_ELEMENT_REQUEST));
            }

            if (ContainsHeader)
            {
                foreach (var header in Headers)
                {
                    // Header and query parameter hits point at the item itself with the Value
                    // property name, not at the definition.
                    args.AddIfNotNull(GetPropertyMatchArgOrDefault(header.Value, pattern, useRegex, header, nameof(header.Value)));
                }
            }

            if (ContainsQueryParam)
            {
                foreach (var queryParam in QueryParams)
                {
                    args.AddIfNotNull(GetPropertyMatchArgOrDefault(queryParam.Value, pattern, useRegex, queryParam, nameof(queryParam.Value)));
                }
            }

            // Own matches come first in the list, then whatever the base class finds.
            args.AddRange(base.GetMatchesArgs(pattern, useRegex));

            return args;
        }

        public override void ReadXml(XmlReader reader)
        {
            // The temporary instance's values are copied with copySubElements false; that flag
            // reaches only the base copy, while headers and query parameters are appended here
            // regardless.
            var copy = ScenarioSuiteReaderUtil.ReadTask<WebServiceTaskDefinition>(reader);
            CopyProperties(copy, false);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Base attributes go first and WriteXmlElements last, because XmlWriter needs every
            // attribute of an element written before any child element.
            WriteXmlAttributes(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_WEB_SERVICE_TYPE, WebServiceType.ToString());
            // bool.ToString writes True or False.
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());

            if (!UseDefaultConnection)
            {
                // NetworkConnectionId is written only when the default connection is off.
                writer.WriteAttributeString(XML_ATTRIBUTE_NETWORK_CONNECTION_ID, NetworkConnectionId);
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_URI, Uri);

            // SOAPAction is written only for Soap and HttpMethod only for Rest; any other type
            // writes neither attribute.
            if (WebServiceType == WebServiceType.Soap)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SOAP_ACTION, SOAPAction);
            }

            if (WebServiceType == WebServiceType.Rest)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_HTTP_METHOD, HttpMethod.ToString());
            }

            if (!string.IsNullOrEmpty(Request))
            {
                // Request becomes a child element after SanitizeXmlString, and is left out
                // entirely when null or empty.
                writer.WriteElementString(XML_ELEMENT_REQUEST, Request.SanitizeXmlString());
            }

            if (ContainsHeader)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_HEADER, Headers);
            }

            if (ContainsQueryParam)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_QUERY_PARAM, QueryParams);
            }

            WriteXmlElements(writer);
        }

        protected override JsScript CreateDefaultFakeExecution()
        {
            // The default fake execution is disabled and holds a script that passes a canned
            // response with status code 200 to callback.
            return new JsScript
            {
                Enabled = false,
                Script = "callback(`{\r\n    \"responseStatusCode\": \"200\", \r\n    \"responseBody\": {\r\n        \"resourceType\": \"operationOutcome\"\r\n    },\r\n}`);"
            };
        }

        private void CopyProperties(WebServiceTaskDefinition copy, bool copySubElements)
        {
            // Base properties are copied before the null check, so a null source still reaches
            // base.CopyProperties.
            base.CopyProperties(copy, copySubElements);
            if (copy != null)
            {
                WebServiceType = copy.WebServiceType;
                UseDefaultConnection = copy.UseDefaultConnection;
                NetworkConnectionId = copy.NetworkConnectionId;
                Uri = copy.Uri;
                SOAPAction = copy.SOAPAction;
                HttpMethod = copy.HttpMethod;
                Request = copy.Request;

                // Items are appended to the current lists rather than replacing them.
                if (copy.ContainsHeader)
                {
                    Headers.AddRange(copy.Headers.Select(entry => entry.Copy()));
                }

                if (copy.ContainsQueryParam)
                {
                    QueryParams.AddRange(copy.QueryParams.Select(x => new WebServiceQueryParam(x)));
                }
            }
        }

        /// <summary>
        /// Returns match args when input matches, or null so the caller's AddIfNotNull drops it.
        /// Regex mode keeps the MatchCollection; plain mode uses case-sensitive ordinal
        /// string.Contains and records no match list. Example: plain pattern api against a Uri
        /// ending in /api/v1 yields one arg for this definition named Uri, with no matches
        /// attached.
        /// </summary>
        private static ObjectPropertyMatchPatternArgs GetPropertyMatchArgOrDefault(string input, string pattern, bool useRegex, object theObject, string propertyName)
        {
            if (useRegex)
            {
                var matches = Regex.Matches(input, pattern);
                if (matches.Count > 0)
                {
                    return new ObjectPropertyMatchPatternArgs(theObject, propertyName, matches);
                }
            }
            else
            {
                if (input.Contains(pattern))
                {
                    return new ObjectPropertyMatchPatternArgs(theObject, propertyName);
                }
            }

            return null;
        }
    }
}
