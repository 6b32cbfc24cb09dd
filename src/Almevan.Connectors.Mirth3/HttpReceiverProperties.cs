/*
 * Reads and writes an HTTP receiver connector's settings as XML in the IXmlSerializable style.
 * ReadXml takes class and version from attributes, then walks child elements by local name in any
 * order, hands the listener and response sections to their own classes' ReadXml, and parses the
 * rest as strings. WriteXml emits the same element names in one fixed order, with the two sections
 * passed to XmlUtil.WriteXmlSerializable.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class HttpReceiverProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES = "listenerConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_BODY_ONLY = "bodyOnly";
        public const string XML_ELEMENT_RESPONSE_CONTENT_TYPE = "responseContentType";
        public const string XML_ELEMENT_RESPONSE_STATUS_CODE = "responseStatusCode";
        public const string XML_ELEMENT_RESPONSE_HEADERS = "responseHeaders";
        public const string XML_ELEMENT_CHARSET = "charset";
        public const string XML_ELEMENT_CONTEXT_PATH = "contextPath";
        public const string XML_ELEMENT_TIMEOUT = "timeout";

        /// <summary>
        /// Stays null until ResponseHeaders is first read.
        /// </summary>
        private ResponseHeaders _responseHeaders = null;

        /// <summary>
        /// A fixed kind tag that no property affects.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get
            {
                return BaseDataflowSegmentItemType.HttpReceiver;
            }
        }

        public string Class { get; set; }
        public string Version { get; set; }

        public bool BodyOnly { get; set; }
        public string ResponseContentType { get; set; }
        public string ResponseStatusCode { get; set; }
        public string Charset { get; set; }
        public string ContextPath { get; set; }
        public int Timeout { get; set; }

        public ListenerConnectorProperties ListenerConnectorProperties { get; set; }

        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        /// <summary>
        /// The getter never returns null: it creates an empty instance on first access, even after
        /// null was assigned, so ReadXml and WriteXml call into it without a check.
        /// </summary>
        public ResponseHeaders ResponseHeaders
        {
            get
            {
                if (_responseHeaders == null)
                {
                    _responseHeaders = new ResponseHeaders();
                }
                return _responseHeaders;
            }
            set
            {
                _responseHeaders = value;
            }
        }

        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is given.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves off the start tag. For `<x class="a"
                // version="1"/>` only Class and Version are set, and ReadEndElement is not called
                // because there is no end tag.
                bool isEmptyElement = reader.IsEmptyElement;
                // Attributes can only be read while the reader sits on the element, so this must
                // come before ReadStartElement.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, and the loop ends at the
                    // parent's end tag. If an element appears twice, the later value overwrites
                    // the earlier one.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES)
                        {
                            // Each occurrence gets a new instance. Its ReadXml consumes the child
                            // through its end tag, which leaves the reader on the next sibling.
                            ListenerConnectorProperties = new ListenerConnectorProperties();
                            ListenerConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_BODY_ONLY)
                        {
                            BodyOnly = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONTENT_TYPE)
                        {
                            ResponseContentType = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_STATUS_CODE)
                        {
                            ResponseStatusCode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_HEADERS)
                        {
                            // Reads into the object the getter returns, creating it if needed,
                            // rather than into a new instance as the two connector sections do.
                            ResponseHeaders.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHARSET)
                        {
                            Charset = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CONTEXT_PATH)
                        {
                            ContextPath = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TIMEOUT)
                        {
                            Timeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else
                        {
                            // Skips an unrecognised element and its whole subtree, so unknown
                            // children are ignored and the loop moves on.
                            reader.Skip();
                        }
                    }
                    // Consumes the parent's end tag and leaves the reader after it for the caller.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and content, because the caller writes and closes the enclosing
        /// element. Attributes go first since XmlWriter accepts them only before any child content.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            XmlUtil.WriteXmlSerializable<ListenerConnectorProperties>(writer, XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES, ListenerConnectorProperties);
            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);

            writer.WriteElementString(XML_ELEMENT_BODY_ONLY, BodyOnly.ToString());
            writer.WriteElementString(XML_ELEMENT_RESPONSE_CONTENT_TYPE, ResponseContentType);
            writer.WriteElementString(XML_ELEMENT_RESPONSE_STATUS_CODE, ResponseStatusCode);
            // Here the wrapper element is written by this method and ResponseHeaders.WriteXml
            // fills it. Because the getter never returns null, the element is always emitted.
            writer.WriteStartElement(XML_ELEMENT_RESPONSE_HEADERS);
            ResponseHeaders.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteElementString(XML_ELEMENT_CHARSET, Charset);
            writer.WriteElementString(XML_ELEMENT_CONTEXT_PATH, ContextPath);
            // Timeout and BodyOnly are written with ToString and read back through FormatUtil.
            writer.WriteElementString(XML_ELEMENT_TIMEOUT, Timeout.ToString());
        }
    }
}
