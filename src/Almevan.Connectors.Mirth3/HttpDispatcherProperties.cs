/*
 * Holds the settings of an HTTP sending connector (host, method, header and parameter sets,
 * response-header, multipart and authentication switches, body, content type, charset and socket
 * timeout) for a property grid and converts them to and from XML. The header and parameter sets
 * are IElementList collections that their getters create lazily, so reading them through the
 * properties never gives null. ReadXml replaces each set with a new LinkedHashSet only when that
 * element's class attribute is linked-hash-set, and WriteXml wraps each set's own output in a
 * headers or parameters element. All other children are matched by local name in any order, and
 * unknown ones are skipped.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Connectors.Mirth3.UI.PropertyEditors;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3 {
    /// <summary>
    /// IXmlSerializable makes XmlSerializer use ReadXml and WriteXml here instead of reflecting
    /// over the properties.
    /// </summary>
    public class HttpDispatcherProperties : IConnectorProperties, IXmlSerializable {

        /// <summary>
        /// Reports HttpConnector, unlike FileDispatcherProperties and FileReceiverProperties, which
        /// report Connector; it has no setter and is not serialized.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return BaseDataflowSegmentItemType.HttpConnector; } }

        /// <summary>
        /// Stores the serialized class type
        /// </summary>
        [Browsable( false )]
        public string Class { get; set; }

        /// <summary>
        /// Stores the version of the Mirth Connect server
        /// </summary>
        [Browsable( false )]
        public string Version { get; set; }

        [Browsable( true ), DisplayName( "Host" )]
        public string Host { get; set; }

        /// <summary>
        /// Kept as free text; nothing in this class limits it to the methods listed in the
        /// description.
        /// </summary>
        [Browsable( true ), DisplayName( "Method" )]
        [Description("&lt;html>&lt;b>GET&lt;/b> The HTTP GET method requests a given resource form the HTTP server identifed by the URL. A GET may have additional parameters sent to the remote resource in the query string.&lt;br>&lt;br> &lt;b>POST&lt;/b> The HTTP POST method sends data to the server. The type of the body of the request is indicated by the Content-Type header.&lt;br>&lt;br> &lt;b>PUT&lt;/b> The HTTP PUT method uploads or updates the resource identified by the URL.&lt;br>&lt;br> &lt;b>DELETE&lt;/b> The HTTP DELETE method removes the resource that's identified by the URL.&lt;br>&lt;br> &lt;b>HEAD&lt;/b> The HTTP HEAD method is used to test hypermedia links and to retrieve the metadata that's associated with the current resource.&lt;br>&lt;br>&lt;/html>")]
        public string Method { get; set; }

        /// <summary>
        /// Edited in the grid through MapEditor; serialized as a headers element whose content the
        /// set writes itself.
        /// </summary>
        [Browsable( true ), DisplayName( "Header Set" )]
        [Description("You can specify the HTTP request headers. While it is possible for the value to be dynamic, the name of the header cannot be.")]
        [Editor( typeof( MapEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public IElementList Headers {
            get {
                // Creates an empty LinkedHashSet on first read, and again after the setter has
                // stored null, so this getter never returns null.
                if (_headers == null) {
                    _headers = new LinkedHashSet();
                }
                return _headers;
            }
            set {
                // Accepts any IElementList, including null; a null is replaced by a new empty set
                // on the next get.
                _headers = value;
            }
        }

        /// <summary>
        /// Same lazy pattern as Headers, backed by _parameters and serialized as a parameters
        /// element.
        /// </summary>
        [Browsable( true ), DisplayName( "Parameter Set" )]
        [Description( "You can specify any parameters you want sent with the request. These parameters can be constructed differently depending on the content type." )]
        [Editor( typeof( MapEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        public IElementList Parameters {
            get {
                if (_parameters == null) {
                    _parameters = new LinkedHashSet();
                }
                return _parameters;
            }
            set {
                _parameters = value;
            }
        }

        [Browsable( true ), DisplayName("Include Headers in Response")]
        [Description( "Check if you want the returned headers attached to the response that could be used in post processing." )]
        public bool IncludeHeadersInResponse { get; set; }

        [Browsable( true ), DisplayName( "Multipart" )]
        [Description( "Check if you need the message content to be sent as Multipart. Configurable through the VM and filter/transformer" )]
        public bool Multipart { get; set; }

        /// <summary>
        /// Stored and written independently of AuthenticationType, Username and Password; no
        /// setting here is cleared when this is false.
        /// </summary>
        [Browsable( true ), DisplayName( "Use Authentication" )]
        [Description( "Check if you need use authentication." )]
        public bool UseAuthentication { get; set; }

        [Browsable( true ), DisplayName( "Authentication Type" )]
        [Description( "Choose your authentication type." )]
        public string AuthenticationType { get; set; }

        [Browsable( true ), DisplayName( "Username" )]
        [Description( "Your username in string format." )]
        public string Username { get; set; }

        [Browsable( true ), DisplayName( "Password" )]
        [Description( "Your passowrd in string format." )]
        public string Password { get; set; }

        [Browsable( true ), DisplayName("Content")]
        public string Content { get; set; }

        [Browsable( true ), DisplayName("Content Type")]
        public string ContentType { get; set; }

        [Browsable( true ), DisplayName("Character Set")]
        [Description( "The character encoding to use for the request" )]
        public string Charset { get; set; }

        /// <summary>
        /// Integer milliseconds; ReadXml parses it with FormatUtil.TryParseInt and WriteXml writes
        /// it with int.ToString(), so 0 is written as 0.
        /// </summary>
        [Browsable( true ), DisplayName( "Socket Timeout" )]
        [Description( "The socket timeout in milliseconds to use for the HTTP socket when sending the message. A value of either zero or missing indicates no timeout." )]
        public int SocketTimeout { get; set; }

        /// <summary>
        /// Nested queue settings; null until ReadXml meets a queueConnectorProperties element or a
        /// caller assigns it.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }

        /// <summary>
        /// Attribute names on the containing element; class is also read from the headers and
        /// parameters elements.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// Child element names used by both ReadXml and WriteXml; a rename changes the format in
        /// both directions.
        /// </summary>
        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_HOST = "host";
        public const string XML_ELEMENT_METHOD = "method";
        public const string XML_ELEMENT_HEADERS = "headers";
        public const string XML_ELEMENT_PARAMETERS = "parameters";

        public const string XML_ELEMENT_INCLUDE_HEADERS_IN_RESPONSE = "includeHeadersInResponse";
        public const string XML_ELEMENT_MULTIPART = "multipart";
        public const string XML_ELEMENT_USE_AUTHENTICATION = "useAuthentication";
        public const string XML_ELEMENT_AUTHENTICATION_TYPE = "authenticationType";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_CONTENT = "content";
        public const string XML_ELEMENT_CONTENT_TYPE = "contentType";
        public const string XML_ELEMENT_CHARSET = "charset";
        public const string XML_ELEMENT_SOCKET_TIMEOUT = "socketTimeout";

        /// <summary>
        /// Only headers or parameters elements whose class attribute equals this exact text are
        /// parsed; the comparison is ordinal and case-sensitive, so any other value, or no
        /// attribute, leads to Skip.
        /// </summary>
        public const string XML_CLASS_LINKED_HASH_SET = "linked-hash-set";

        /// <summary>
        /// Backing fields for the lazily created sets; ReadXml and WriteXml go through the
        /// properties so the null check always runs.
        /// </summary>
        private IElementList _headers;
        private IElementList _parameters;

        /// <summary>
        /// This is required by the <see cref="IXmlSerializable"/> interface in order to automatically
        /// generate an XSD schema definition. However, we don't need it so we can return <c>null</c>.
        /// </summary>
        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Automatically called to parse the properties from XML. The reader's containing
        /// element must already be created or else no elements will be parsed and no error will
        /// be thrown.
        /// </summary>
        public void ReadXml( XmlReader reader ) {
            // If the reader does not land on an element after skipping whitespace and comments,
            // nothing is read and no error is raised.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Taken before ReadStartElement, because an empty element has no end tag and the
                // loop and ReadEndElement must then be skipped.
                bool isEmpty = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                // Moves past the start tag so the loop begins at the first child.
                reader.ReadStartElement();                

                if (!isEmpty) {
                    // Runs while the next content node is a child element; each branch must
                    // consume its whole element, or the loop would meet the same element again.
                    while (reader.MoveToContent() == XmlNodeType.Element) {

                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES) {
                            this.QueueConnectorProperties = new QueueConnectorProperties();
                            // A fresh instance replaces any earlier one, and its ReadXml must
                            // leave the reader past the element for the loop to continue.
                            this.QueueConnectorProperties.ReadXml( reader );
                        } else if (reader.LocalName == XML_ELEMENT_HOST) {
                            Host = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_METHOD) {
                            Method = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_HEADERS) {
                            // The class attribute is read while the reader is still on the headers
                            // start tag, before any branch consumes the element.
                            var className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == XML_CLASS_LINKED_HASH_SET) {
                                // A new set replaces the current one, then LinkedHashSet.ReadXml
                                // parses the element; it has to consume the whole headers element
                                // for the loop to advance.
                                Headers = new LinkedHashSet();
                                ((LinkedHashSet)Headers).ReadXml( reader );
                            } else {
                                // Any other class value skips the element and leaves Headers
                                // unchanged, which is an empty set if it was never assigned.
                                reader.Skip();
                            }
                        } else if (reader.LocalName == XML_ELEMENT_PARAMETERS) {
                            // Same class check as for headers, applied to the parameters element.
                            var className = reader[XML_ATTRIBUTE_CLASS];
                            if (className == XML_CLASS_LINKED_HASH_SET) {
                                Parameters = new LinkedHashSet();
                                ((LinkedHashSet)Parameters).ReadXml( reader );
                            } else {
                                // Leaves Parameters unchanged when the class attribute is absent
                                // or different.
                                reader.Skip();
                            }
                        } else if (reader.LocalName == XML_ELEMENT_INCLUDE_HEADERS_IN_RESPONSE) {
                            // Booleans go through FormatUtil.TryParseBool; WriteXml writes them
                            // with bool.ToString(), giving True or False.
                            IncludeHeadersInResponse = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_MULTIPART) {
                            Multipart = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_USE_AUTHENTICATION) {
                            UseAuthentication = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_AUTHENTICATION_TYPE) {
                            AuthenticationType = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_USERNAME) {
                            Username = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_PASSWORD) {
                            Password = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_CONTENT) {
                            Content = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_CONTENT_TYPE) {
                            ContentType = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_CHARSET) {
                            Charset = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_SOCKET_TIMEOUT) {
                            // The text written by int.ToString() is parsed back with
                            // FormatUtil.TryParseInt.
                            SocketTimeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        } else {
                            // Unknown children are skipped with their subtree and are not kept, so
                            // they are missing from the next WriteXml output.
                            reader.Skip();
                        }
                    }

                    // Consumes the parent's end tag; this throws if the loop stopped on something
                    // other than that end tag, such as stray text.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Automatically called to write the properties as XML. The writer's containing element
        /// must already be created or else an error will be thrown.
        /// </summary>
        public void WriteXml( XmlWriter writer ) {
            // Attributes first, because XmlWriter rejects an attribute once any child element has
            // been written.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            // Written before the plain settings; ReadXml finds it by name, so this position is not
            // required for reading.
            XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, this.QueueConnectorProperties );
            
            // A null string becomes an empty element and reads back as an empty string.
            writer.WriteElementString(XML_ELEMENT_HOST, Host);
            writer.WriteElementString(XML_ELEMENT_METHOD, Method);

            // The headers wrapper is opened here and closed after the set writes its content; the
            // lazy getter means Headers is never null at this point, so no check is needed.
            writer.WriteStartElement( XML_ELEMENT_HEADERS );
            Headers.WriteXml( writer );
            writer.WriteEndElement();

            // Same wrapping for the parameter set under the parameters element.
            writer.WriteStartElement( XML_ELEMENT_PARAMETERS );
            Parameters.WriteXml( writer );
            writer.WriteEndElement();

            // bool.ToString() writes True or False for each switch.
            writer.WriteElementString( XML_ELEMENT_INCLUDE_HEADERS_IN_RESPONSE, IncludeHeadersInResponse.ToString() );
            writer.WriteElementString(XML_ELEMENT_MULTIPART, Multipart.ToString());
            writer.WriteElementString( XML_ELEMENT_USE_AUTHENTICATION, UseAuthentication.ToString() );
            writer.WriteElementString(XML_ELEMENT_AUTHENTICATION_TYPE, AuthenticationType);
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);
            writer.WriteElementString(XML_ELEMENT_CONTENT, Content);
            writer.WriteElementString(XML_ELEMENT_CONTENT_TYPE, ContentType);
            writer.WriteElementString( XML_ELEMENT_CHARSET, Charset );
            // Written last as int.ToString(); a timeout of 0 appears as 0, not as an empty
            // element.
            writer.WriteElementString(XML_ELEMENT_SOCKET_TIMEOUT, SocketTimeout.ToString());
        }
    }
}
