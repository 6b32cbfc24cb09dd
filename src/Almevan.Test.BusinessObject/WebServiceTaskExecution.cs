/*
 * Holds the state of one run of a web service task: service type, connection choice, target URI,
 * SOAP action, HTTP method, request body, headers, query parameters and the request result. It
 * extends BaseTaskExecution and copies and serialises its own fields next to the base class's. XML
 * reading goes through ScenarioSuiteReaderUtil into a temporary instance whose values are then
 * copied in. Writing emits every attribute first and the child elements after.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Test.BusinessObject {
  public class WebServiceTaskExecution : BaseTaskExecution {
    #region Constants
    public const string XML_ATTRIBUTE_WEB_SERVICE_TYPE = "WebServiceType";
    public const string XML_ATTRIBUTE_USE_DEFAULT_CONNECTION = "UseDefaultConnection";
    public const string XML_ATTRIBUTE_NETWORK_CONNECTION_ID = "NetworkConnectionId";
    public const string XML_ATTRIBUTE_URI = "Uri";
    public const string XML_ATTRIBUTE_SOAP_ACTION = "SOAPAction";
    public const string XML_ATTRIBUTE_HTTP_METHOD = "HttpMethod";
    public const string XML_ELEMENT_REQUEST = "Request";
    public const string XML_ELEMENT_HEADER = "Header";
    public const string XML_ELEMENT_QUERY_PARAM = "QueryParam";
    public const string XML_ELEMENT_REQUEST_RESULT = "RequestResult";
    #endregion

    public WebServiceTaskExecution() { }
    /// <summary>
    /// Passes the id of the parent element on to the base class.
    /// </summary>
    public WebServiceTaskExecution(string parentId) : base(parentId) { }
    /// <summary>
    /// Passes true, so headers and query parameters are cloned through their copy constructors
    /// instead of being shared.
    /// </summary>
    public WebServiceTaskExecution(WebServiceTaskExecution copy) {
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
    /// <summary>
    /// Stays null until the Headers getter is first read or a list is assigned.
    /// </summary>
    private List<WebServiceHeader> _headers;
    public List<WebServiceHeader> Headers {
      get {
        if (_headers == null) {
          _headers = new List<WebServiceHeader>();
        }
        return _headers;
      }
      set => _headers = value;
    }
    /// <summary>
    /// Tests the backing field first, so asking whether headers exist does not allocate an empty
    /// list.
    /// </summary>
    public bool ContainsHeader => _headers != null && Headers.Count > 0;


    private List<WebServiceQueryParam> _queryParams;
    public List<WebServiceQueryParam> QueryParams {
      get {
        if (_queryParams == null) {
          _queryParams = new List<WebServiceQueryParam>();
        }
        return _queryParams;
      }
      set => _queryParams = value;
    }
    /// <summary>
    /// Reads the backing field directly, so the check itself does not go through the lazily
    /// creating getter.
    /// </summary>
    public bool ContainsQueryParam => _queryParams.IsNotEmpty();

    public WebServiceRequestResult RequestResult { get; set; }

    public override BaseTaskExecution Copy() {
      return new WebServiceTaskExecution(this);
    }

    /// <summary>
    /// Copies with copySubElements false, so this object shares the header and query parameter
    /// objects of the temporary instance. Because CopyProperties appends, any headers already
    /// present here stay in front of the ones read.
    /// </summary>
    public override void ReadXml(XmlReader reader) {
      var taskExecution = Util.ScenarioSuiteReaderUtil.ReadTaskExecution<WebServiceTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      // Enum values are written by name through ToString, and UseDefaultConnection as "True" or
      // "False".
      writer.WriteAttributeString(XML_ATTRIBUTE_WEB_SERVICE_TYPE, WebServiceType.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_USE_DEFAULT_CONNECTION, UseDefaultConnection.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_NETWORK_CONNECTION_ID, NetworkConnectionId);
      writer.WriteAttributeString(XML_ATTRIBUTE_URI, Uri);
      writer.WriteAttributeString(XML_ATTRIBUTE_SOAP_ACTION, SOAPAction);
      writer.WriteAttributeString(XML_ATTRIBUTE_HTTP_METHOD, HttpMethod.ToString());
      // Request goes through XmlUtil.SanitizeXmlString before being written as element text.
      writer.WriteElementString(XML_ELEMENT_REQUEST, XmlUtil.SanitizeXmlString(Request));
      // Header and query parameter elements are written only when their lists hold entries, so an
      // empty list leaves nothing in the XML.
      if (ContainsHeader) {
        writer.WriteXmlSerializableEnumerable(XML_ELEMENT_HEADER, Headers);
      }
      if (ContainsQueryParam) {
        writer.WriteXmlSerializableEnumerable(XML_ELEMENT_QUERY_PARAM, QueryParams);
      }
      writer.WriteXmlSerializable(XML_ELEMENT_REQUEST_RESULT, RequestResult);
      WriteXmlElements(writer);
    }

    private void CopyProperties(WebServiceTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        WebServiceType = copy.WebServiceType;
        UseDefaultConnection = copy.UseDefaultConnection;
        NetworkConnectionId = copy.NetworkConnectionId;
        Uri = copy.Uri;
        SOAPAction = copy.SOAPAction;
        HttpMethod = copy.HttpMethod;
        Request = copy.Request;
        RequestResult = copy.RequestResult;
        // Lists are appended to, not replaced. With copySubElements true each header or query
        // parameter is cloned; otherwise the same objects are added, e.g. copying two headers with
        // false leaves both executions pointing at those two header instances.
        if (copy.ContainsHeader) {
          Headers.AddRange(copySubElements ? copy.Headers.Select(x => new WebServiceHeader(x)) : copy.Headers);
        }
        if (copy.ContainsQueryParam) {
          QueryParams.AddRange(copySubElements ? copy.QueryParams.Select(x => new WebServiceQueryParam(x)) : copy.QueryParams);
        }
      }
    }
  }
}
