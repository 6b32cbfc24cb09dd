/*
 * Holds the settings of a DICOM dispatcher connector and converts them to and from XML through the
 * IXmlSerializable interface. ReadXml fills the properties from an element whose class and version
 * attributes sit on the element itself and whose settings are child elements in any order;
 * WriteXml emits the same attributes and children in a fixed order. Both directions share the name
 * constants, so a value written by WriteXml is found again by ReadXml under the same element name.
 * The nested queue settings are handled by QueueConnectorProperties, which this class creates
 * while reading and hands to XmlUtil while writing.
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Plain settings holder: no property checks its value, and no member here opens a connection,
    /// so every rule on ranges or required fields has to be enforced by whatever consumes these
    /// properties.
    /// </summary>
    public class DICOMDispatcherProperties : IConnectorProperties, IXmlSerializable
    {
        #region Constants
        /// <summary>
        /// Names of the two attributes carried on the outer element; ReadXml reads them before
        /// stepping inside, and WriteXml writes them before any child element.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// Child element names; each one is used both when reading and when writing, so renaming a
        /// constant changes the stored format in both directions at once.
        /// </summary>
        public const string XML_ELEMENT_HOST = "host";
        public const string XML_ELEMENT_PORT = "port";
        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";

        public const string XML_ELEMENT_APPLICATION_ENTITY = "applicationEntity";
        public const string XML_ELEMENT_LOCAL_HOST = "localHost";
        public const string XML_ELEMENT_LOCAL_PORT = "localPort";
        public const string XML_ELEMENT_LOCAL_APPLICATION_ENTITY = "localApplicationEntity";
        public const string XML_ELEMENT_TEMPLATE = "template";
        public const string XML_ELEMENT_ACCEPT_TO = "acceptTo";
        public const string XML_ELEMENT_ASYNC = "async";
        public const string XML_ELEMENT_BUF_SIZE = "bufSize";
        public const string XML_ELEMENT_CONNECT_TO = "connectTo";
        public const string XML_ELEMENT_PRIORITY = "priority";
        public const string XML_ELEMENT_PASSCODE = "passcode";
        public const string XML_ELEMENT_PDV1 = "pdv1";
        public const string XML_ELEMENT_RCVPDULEN = "rcvpdulen";
        public const string XML_ELEMENT_REAPER = "reaper";
        public const string XML_ELEMENT_RELEASE_TO = "releaseTo";
        public const string XML_ELEMENT_RSP_TO = "rspTo";
        public const string XML_ELEMENT_SHUTDOWN_DELAY = "shutdownDelay";
        public const string XML_ELEMENT_SNDPDULEN = "sndpdulen";
        public const string XML_ELEMENT_SO_CLOSE_DELAY = "soCloseDelay";
        public const string XML_ELEMENT_SORCVBUF = "sorcvbuf";
        public const string XML_ELEMENT_SOSNDBUF = "sosndbuf";
        public const string XML_ELEMENT_STGCMT = "stgcmt";
        public const string XML_ELEMENT_TCP_DELAY = "tcpDelay";
        public const string XML_ELEMENT_TS1 = "ts1";
        public const string XML_ELEMENT_UIDNEGRSP = "uidnegrsp";
        public const string XML_ELEMENT_USERNAME = "username";

        /// <summary>
        /// Key store, trust store and TLS element names; the matching values are read and written
        /// as plain element text with no transformation in this class.
        /// </summary>
        public const string XML_ELEMENT_KEY_PW = "keyPW";
        public const string XML_ELEMENT_KEY_STORE = "keyStore";
        public const string XML_ELEMENT_KEY_STORE_PW = "keyStorePW";
        public const string XML_ELEMENT_NO_CLIENT_AUTH = "noClientAuth";
        public const string XML_ELEMENT_NOSSL2 = "nossl2";
        public const string XML_ELEMENT_TLS = "tls";
        public const string XML_ELEMENT_TRUST_STORE = "trustStore";
        public const string XML_ELEMENT_TRUST_STORE_PW = "trustStorePW";

        #endregion Constants

        #region Properties
        /// <summary>
        /// Filled from the class attribute rather than a child element; if the attribute is absent,
        /// the reader indexer gives null.
        /// </summary>
        public string Class { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Computed from a constant, with no backing field and no XML element, so it is neither
        /// read nor written and cannot differ between instances.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return BaseDataflowSegmentItemType.DICOMDispatcher; } }

        public string Host { get; set; }
        /// <summary>
        /// Parsed through FormatUtil.TryParseInt on read and written with int.ToString, unlike
        /// LocalPort below, which stays a string and is copied through as text.
        /// </summary>
        public int Port { get; set; }
        public string ApplicationEntity { get; set; }
        public string LocalHost { get; set; }
        /// <summary>
        /// Kept as text, so a non-numeric value reads back unchanged instead of being converted.
        /// </summary>
        public string LocalPort { get; set; }
        public string LocalApplicationEntity { get; set; }
        public string Template { get; set; }
        /// <summary>
        /// Every int setting from here on follows the same path: TryParseInt when reading, ToString
        /// when writing; a setting whose element is missing keeps the int default of 0.
        /// </summary>
        public int AcceptTo { get; set; }
        public int Async { get; set; }
        public int BufSize { get; set; }
        public int ConnectTo { get; set; }
        public string Priority { get; set; }
        public string Passcode { get; set; }
        /// <summary>
        /// Bool settings are written with bool.ToString, which produces "True" or "False", and read
        /// back through FormatUtil.TryParseBool; a missing element leaves false.
        /// </summary>
        public bool Pdv1 { get; set; }
        public int Rcvpdulen { get; set; }
        public int Reaper { get; set; }
        public int ReleaseTo { get; set; }
        public int RspTo { get; set; }
        public int ShutdownDelay { get; set; }
        public int Sndpdulen { get; set; }
        public int SoCloseDelay { get;  set; }
        public int Sorcvbuf { get; set; }
        public int Sosndbuf { get; set; }
        public bool Stgcmt { get; set; }
        public bool TcpDelay { get; set; }
        public bool Ts1 { get; set; }
        public bool Uidnegrsp { get; set; }
        public string Username { get; set; }
        public string KeyPW { get; set; }
        public string KeyStore { get; set; }
        public string KeyStorePW { get; set; }
        public bool NoClientAuth { get; set; }
        public bool Nossl2 { get; set; }
        public string Tls { get; set; }
        public string TrustStore { get; set; }
        public string TrustStorePW { get;set; }

        /// <summary>
        /// Stays null unless a queueConnectorProperties element is present; when one is read, a
        /// fresh instance replaces any earlier one.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }
        #endregion Properties

        #region Xml
        /// <summary>
        /// Returning null is what the IXmlSerializable contract expects; no schema is offered for
        /// this element.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader to sit on, or just before, the outer element; each recognised child
        /// overwrites its property, so with duplicate children the last one wins, and children that
        /// never appear leave their properties untouched.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace, comments and processing instructions; if the next
            // content node is not an element, the method returns without reading anything.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because after that call the reader has moved
                // on and IsEmptyElement would describe a different node.
                bool isEmptyElement = reader.IsEmptyElement;
                // Attributes are only reachable while the reader is still on the start tag, so
                // they are read here, before ReadStartElement consumes it.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();
                // For a self-closing element such as <x class="a"/>, ReadStartElement already
                // consumed the whole element, so there is no body to loop over and no end tag to
                // read; calling ReadEndElement then would fail.
                if (!isEmptyElement)
                {
                    // Runs while the next content node is a child element; once the container's
                    // end tag is reached, MoveToContent returns EndElement and the loop stops.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Matching is by LocalName only, so a namespace prefix on a child element
                        // does not stop it from being recognised.
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES)
                        {
                            // Delegates the whole child element to the nested type; the loop
                            // depends on that call leaving the reader past the element's end tag,
                            // otherwise the same element would be seen again.
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_HOST)
                        {
                            // ReadElementString returns the text content and moves past the end
                            // tag, which is what advances the loop; it throws if the element holds
                            // child elements instead of simple text.
                            Host = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PORT)
                        {
                            // Example: <port>104</port> yields the text "104", which is passed to
                            // FormatUtil.TryParseInt and stored in Port.
                            Port = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_APPLICATION_ENTITY)
                        {
                            ApplicationEntity = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCAL_HOST)
                        {
                            LocalHost = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCAL_PORT)
                        {
                            LocalPort = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCAL_APPLICATION_ENTITY)
                        {
                            LocalApplicationEntity = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TEMPLATE)
                        {
                            Template = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ACCEPT_TO)
                        {
                            AcceptTo = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_ASYNC)
                        {
                            Async = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_BUF_SIZE)
                        {
                            BufSize = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CONNECT_TO)
                        {
                            ConnectTo = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_PRIORITY)
                        {
                            Priority = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PASSCODE)
                        {
                            Passcode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PDV1)
                        {
                            // Bool children use the same pattern as the int ones, with
                            // FormatUtil.TryParseBool applied to the element's text.
                            Pdv1 = FormatUtil.TryParseBool( reader.ReadElementString() );
                        }
                        else if (reader.LocalName == XML_ELEMENT_RCVPDULEN)
                        {
                            Rcvpdulen = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_REAPER)
                        {
                            Reaper = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RELEASE_TO)
                        {
                            ReleaseTo = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RSP_TO)
                        {
                            RspTo = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SHUTDOWN_DELAY)
                        {
                            ShutdownDelay = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SNDPDULEN)
                        {
                            Sndpdulen = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SO_CLOSE_DELAY)
                        {
                            SoCloseDelay = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SORCVBUF)
                        {
                            Sorcvbuf = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SOSNDBUF)
                        {
                            Sosndbuf = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_STGCMT)
                        {
                            Stgcmt = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_TCP_DELAY)
                        {
                            TcpDelay = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_TS1)
                        {
                            Ts1 = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_UIDNEGRSP)
                        {
                            Uidnegrsp = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                        {
                            Username = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_KEY_PW)
                        {
                            KeyPW = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_KEY_STORE)
                        {
                            KeyStore = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_KEY_STORE_PW)
                        {
                            KeyStorePW = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_NO_CLIENT_AUTH)
                        {
                            NoClientAuth = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_NOSSL2)
                        {
                            Nossl2 = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_TLS)
                        {
                            Tls = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TRUST_STORE)
                        {
                            TrustStore = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TRUST_STORE_PW)
                        {
                            TrustStorePW = reader.ReadElementString();
                        }
                        else
                        {
                            // Unknown child elements are skipped whole, including any content they
                            // hold, so newer or foreign settings do not break reading and are
                            // simply dropped.
                            reader.Skip();
                        }
                    }

                    // Consumes the container's end tag so the caller's reader is left positioned
                    // on whatever follows this element.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and children; the surrounding start and end tags are written by
        /// the caller, as the IXmlSerializable contract requires.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Attributes must be written before any child content, because an XmlWriter cannot add
            // attributes once element content has started; a null Class or Version produces an
            // empty attribute value.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            // How a null QueueConnectorProperties is handled is left to
            // XmlUtil.WriteXmlSerializable; the element goes first, while ReadXml accepts it at
            // any position.
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);

            // A null string property is written as an empty element, so it comes back from ReadXml
            // as an empty string, not null.
            writer.WriteElementString(XML_ELEMENT_HOST, Host);
            // Int values are written with ToString; the result is what ReadXml later passes to
            // TryParseInt.
            writer.WriteElementString(XML_ELEMENT_PORT, Port.ToString());
            writer.WriteElementString(XML_ELEMENT_APPLICATION_ENTITY, ApplicationEntity);
            writer.WriteElementString(XML_ELEMENT_LOCAL_HOST, LocalHost);
            writer.WriteElementString(XML_ELEMENT_LOCAL_PORT, LocalPort);
            writer.WriteElementString(XML_ELEMENT_LOCAL_APPLICATION_ENTITY, LocalApplicationEntity);
            writer.WriteElementString(XML_ELEMENT_TEMPLATE, Template);
            writer.WriteElementString(XML_ELEMENT_ACCEPT_TO, AcceptTo.ToString());
            writer.WriteElementString(XML_ELEMENT_ASYNC, Async.ToString());
            writer.WriteElementString(XML_ELEMENT_BUF_SIZE, BufSize.ToString());
            writer.WriteElementString(XML_ELEMENT_CONNECT_TO, ConnectTo.ToString());
            writer.WriteElementString(XML_ELEMENT_PRIORITY, Priority);
            writer.WriteElementString(XML_ELEMENT_PASSCODE, Passcode);
            // Written as "True" or "False" by bool.ToString; ReadXml sends this text back through
            // TryParseBool.
            writer.WriteElementString(XML_ELEMENT_PDV1, Pdv1.ToString());
            writer.WriteElementString(XML_ELEMENT_RCVPDULEN, Rcvpdulen.ToString());
            writer.WriteElementString(XML_ELEMENT_REAPER, Reaper.ToString());
            writer.WriteElementString(XML_ELEMENT_RELEASE_TO, ReleaseTo.ToString());
            writer.WriteElementString(XML_ELEMENT_RSP_TO, RspTo.ToString());
            writer.WriteElementString(XML_ELEMENT_SHUTDOWN_DELAY, ShutdownDelay.ToString());
            writer.WriteElementString(XML_ELEMENT_SNDPDULEN, Sndpdulen.ToString());
            writer.WriteElementString(XML_ELEMENT_SO_CLOSE_DELAY, SoCloseDelay.ToString());
            writer.WriteElementString(XML_ELEMENT_SORCVBUF, Sorcvbuf.ToString());
            writer.WriteElementString(XML_ELEMENT_SOSNDBUF, Sosndbuf.ToString());
            writer.WriteElementString(XML_ELEMENT_STGCMT, Stgcmt.ToString());
            writer.WriteElementString(XML_ELEMENT_TCP_DELAY, TcpDelay.ToString());
            writer.WriteElementString(XML_ELEMENT_TS1, Ts1.ToString());
            writer.WriteElementString(XML_ELEMENT_UIDNEGRSP, Uidnegrsp.ToString());
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            // Written exactly as held in the property, like the other key and trust store values
            // that follow.
            writer.WriteElementString(XML_ELEMENT_KEY_PW, KeyPW);
            writer.WriteElementString(XML_ELEMENT_KEY_STORE, KeyStore);
            writer.WriteElementString(XML_ELEMENT_KEY_STORE_PW, KeyStorePW);
            writer.WriteElementString(XML_ELEMENT_NO_CLIENT_AUTH, NoClientAuth.ToString());
            writer.WriteElementString(XML_ELEMENT_NOSSL2, Nossl2.ToString());
            writer.WriteElementString(XML_ELEMENT_TLS, Tls);
            writer.WriteElementString(XML_ELEMENT_TRUST_STORE, TrustStore);
            // Last child written; ReadXml does not depend on this order, since it looks at each
            // element by name.
            writer.WriteElementString(XML_ELEMENT_TRUST_STORE_PW, TrustStorePW);
        }
        #endregion Xml
    }
}
