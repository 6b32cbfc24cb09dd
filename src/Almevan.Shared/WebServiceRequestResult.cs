namespace Almevan.Shared
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using Almevan.Shared.Util;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Web service request result.
    /// </summary>
    public class WebServiceRequestResult : IXmlSerializable
    {
        #region XML Constants
        /// <summary>
        /// Request URL attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_REQUEST_URL = "RequestUrl";

        /// <summary>
        /// Request method attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_REQUEST_METHOD = "RequestMethod";

        /// <summary>
        /// Response status code attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_RESPONSE_STATUS_CODE = "ResponseStatusCode";

        /// <summary>
        /// Request headers element.
        /// </summary>
        public const string XML_ELEMENT_REQUEST_HEADER = "RequestHeader";

        /// <summary>
        /// Response headers element.
        /// </summary>
        public const string XML_ELEMENT_RESPONSE_HEADER = "ResponseHeader";

        /// <summary>
        /// Response body element.
        /// </summary>
        public const string XML_ELEMENT_RESPONSE_BODY = "ResponseBody";
        #endregion

        #region Properties
        /// <summary>
        /// Request URL.
        /// </summary>
        public string RequestUrl { get; set; }

        /// <summary>
        /// Request method (GET, POST, PUT, PATCH, DELETE).
        /// </summary>
        public string RequestMethod { get; set; }

        /// <summary>
        /// Response status code.
        /// </summary>
        public HttpStatusCode ResponseStatusCode { get; set; }

        /// <summary>
        /// Response body.
        /// </summary>
        public string ResponseBody { get; set; }

        /// <summary>
        /// Request headers.
        /// </summary>
        public IList<KeyValuePair<string, string>> RequestHeaders { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Response headers.
        /// </summary>
        public IList<KeyValuePair<string, string>> ResponseHeaders { get; set; } = new List<KeyValuePair<string, string>>();
        #endregion

        #region XML Serialization
        /// <summary>
        /// This method is reserved and should not be used. When implementing
        /// the IXmlSerializable interface, you should return null
        /// (Nothing in Visual Basic) from this method, and instead, if
        /// specifying a custom schema is required, apply the
        /// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" />
        /// to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:XmlSchema" /> that describes the
        /// XML representation of the object that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" />
        /// method and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        /// method.
        /// </returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The
        /// <see cref="T:System.Xml.XmlReader" />
        /// stream from which the object
        /// is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var empty = reader.IsEmptyElement;
                this.RequestUrl = reader[XML_ATTRIBUTE_REQUEST_URL];
                this.RequestMethod = reader[XML_ATTRIBUTE_REQUEST_METHOD];
                this.ResponseStatusCode = HttpStatusCodeUtil.TryParse(reader[XML_ATTRIBUTE_RESPONSE_STATUS_CODE]);

                reader.ReadStartElement();

                if (!empty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_REQUEST_HEADER)
                        {
                            this.RequestHeaders.Add(XmlUtil.ReadKeyValue(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_HEADER)
                        {
                            this.ResponseHeaders.Add(XmlUtil.ReadKeyValue(reader));
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_BODY)
                        {
                            this.ResponseBody = reader.ReadElementContentAsString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The
        /// <see cref="T:System.Xml.XmlWriter" />
        /// stream to which the object is
        /// serialized.</param>

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_REQUEST_URL, this.RequestUrl);
            writer.WriteAttributeString(XML_ATTRIBUTE_REQUEST_METHOD, this.RequestMethod);
            writer.WriteAttributeString(XML_ATTRIBUTE_RESPONSE_STATUS_CODE, this.ResponseStatusCode.ToString());
            XmlUtil.WriteKeyValueEnumerable(writer, XML_ELEMENT_REQUEST_HEADER, this.RequestHeaders);
            XmlUtil.WriteKeyValueEnumerable(writer, XML_ELEMENT_RESPONSE_HEADER, this.ResponseHeaders);
            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_RESPONSE_BODY, this.ResponseBody);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a request result object from JSON.
        /// </summary>
        /// <param name="json">The JSON string to read in.</param>
        /// <returns>A request result.</returns>
        public static WebServiceRequestResult FromJson(string json)
        {
            var jObject = JObject.Parse(json);
            return new WebServiceRequestResult
                   {
                       RequestUrl = jObject["requestUrl"]?.ToString(),
                       RequestMethod = jObject["requestMethod"]?.ToString(),
                       ResponseStatusCode = HttpStatusCodeUtil.TryParseFromCode(FormatUtil.TryParseInt(jObject["responseStatusCode"]?.ToString(), 200)),
                       ResponseBody = jObject["responseBody"]?.ToString(),
                       RequestHeaders = GetKeyValuePairs(jObject["requestHeaders"]),
                       ResponseHeaders = GetKeyValuePairs(jObject["responseHeaders"]),
                   };
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates a list of KeyValuePairs from a JToken.
        /// </summary>
        /// <param name="jToken">The token which should contain a collection of name/value pairs.</param>
        /// <returns>A list of KeyValuePairs or an empty list.</returns>
        private static List<KeyValuePair<string, string>> GetKeyValuePairs(JToken jToken)
        {
            if (!(jToken is JArray array))
            {
                return new List<KeyValuePair<string, string>>();
            }

            return array.Select(x => new KeyValuePair<string, string>(x["key"]?.ToString(), x["value"]?.ToString())).ToList();
        }
        #endregion
    }
}
