/*
 * Five classes read and write connector settings as XML through IXmlSerializable, and three of
 * them (the TCP receiver, TCP dispatcher and VM dispatcher) also report a
 * BaseDataflowSegmentItemType. Every ReadXml follows one pattern: it reads the attributes on the
 * current element, consumes its start tag, dispatches each child element by local name, skips
 * children it does not model, then consumes the end tag. Nested objects (queue, response, listener
 * and transmission mode settings) are handed the same reader while it sits on their element. Each
 * must leave the reader just past its own end tag, or the parent's loop loses its place. WriteXml
 * emits only attributes and children, so the caller opens and closes the enclosing element.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    // All connector properties should implement IXmlSerializable for proper serialization
    // https://msdn.microsoft.com/en-us/library/system.xml.serialization.ixmlserializable.readxml(v=vs.110).aspx


    /**********************************************************************************************
     * TCPReceiverProperties
     *********************************************************************************************/
    public class TcpReceiverProperties : IConnectorProperties, IXmlSerializable
    {
        /// <summary>
        /// These names are shared by ReadXml and WriteXml, so renaming one changes both the format
        /// that is accepted and the format that is produced. Matching uses LocalName, so a
        /// namespace prefix on an input element does not prevent a match.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES = "listenerConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES = "transmissionModeProperties";
        public const string XML_ELEMENT_SERVER_MODE = "serverMode";
        public const string XML_ELEMENT_RECONNECT_INTERVAL = "reconnectInterval";
        public const string XML_ELEMENT_RECEIVE_TIMEOUT = "receiveTimeout";
        public const string XML_ELEMENT_BUFFER_SIZE = "bufferSize";
        public const string XML_ELEMENT_MAX_CONNECTIONS = "maxConnections";
        public const string XML_ELEMENT_KEEP_CONNECTION_OPEN = "keepConnectionOpen";
        public const string XML_ELEMENT_PROCESS_BATCH = "processBatch";
        public const string XML_ELEMENT_DATA_TYPE_BINARY = "dataTypeBinary";
        public const string XML_ELEMENT_CHARSET_ENCODING = "charsetEncoding";
        public const string XML_ELEMENT_RESPOND_ON_NEW_CONNECTION = "respondOnNewConnection";
        public const string XML_ELEMENT_RESPONSE_ADDRESS = "responseAddress";
        public const string XML_ELEMENT_RESPONSE_PORT = "responsePort";
        /// <summary>
        /// ReadXml compares the class attribute of a transmissionModeProperties element against
        /// this value exactly. It is the only transmission mode for which ReadXml builds an object.
        /// </summary>
        public const string XML_CLASS_MLLP_MODE_PROPERTIES = "com.mirth.connect.plugins.mllpmode.MLLPModeProperties";

        /// <summary>
        /// The type is derived on every read from the current transmission mode. For example, after
        /// ReadXml meets a transmissionModeProperties element whose class equals
        /// XML_CLASS_MLLP_MODE_PROPERTIES, this returns LowerLayerProtocolReceiver. With no mode,
        /// or an unrecognised one, it returns TcpReceiver.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return TransmissionModeProperties is MLLPModeProperties ? BaseDataflowSegmentItemType.LowerLayerProtocolReceiver : BaseDataflowSegmentItemType.TcpReceiver; } }
        /// <summary>
        /// Class and Version are copied from attributes of the outer element. They are null when an
        /// attribute is absent, because the XmlReader indexer returns null for a missing attribute.
        /// </summary>
        public string Class { get; set; }
        public string Version { get; set; }
        public bool ServerMode { get; set; }
        public int ReconnectInterval { get; set; }
        public int ReceiveTimeout { get; set; }
        public int BufferSize { get; set; }
        public int MaxConnections { get; set; }
        public bool KeepConnectionOpen { get; set; }
        public bool ProcessBatch { get; set; }
        public bool DataTypeBinary { get; set; }
        public string CharsetEncoding { get; set; }
        public int RespondOnNewConnection { get; set; }
        public string ResponseAddress { get; set; }
        public int ResponsePort { get; set; }

        /// <summary>
        /// Nested objects stay null unless their element appears in the input. ReadXml creates a
        /// fresh instance for each occurrence, so a repeated element replaces the earlier object
        /// instead of merging into it.
        /// </summary>
        public ListenerConnectorProperties ListenerConnectorProperties { get; set; }
        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }
        public ITransmissionModeProperties TransmissionModeProperties { get; set; }

        public XmlSchema GetSchema() { return null; } // required for XmlSerializable interface

        /// <summary>
        /// Expects the reader on the element to read, or on whitespace or comments just before it.
        /// If MoveToContent does not land on an element, nothing is read and every property keeps
        /// its value. On return the reader is past the element's end tag, and callers that hand
        /// over nested elements rely on that.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // This must be captured before ReadStartElement. An empty element such as <x/> has
                // no end tag, so calling ReadEndElement after it would hit the parent's closing
                // tag instead.
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are read while the reader is still on the start tag, because
                // ReadStartElement moves past them.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmpty) {
                    // MoveToContent skips whitespace and comments, and each pass handles one child
                    // element. The loop ends when the next content is not an element, normally
                    // this element's closing tag. Every branch must move the reader past the
                    // current child, or the loop would see the same element again forever.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES) {
                            ListenerConnectorProperties = new ListenerConnectorProperties();
                            // The nested ReadXml consumes the whole listenerConnectorProperties
                            // element, including its end tag, so the loop resumes at the next
                            // sibling.
                            ListenerConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES) {
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES) {
                            // The concrete transmission mode type is chosen from this element's
                            // class attribute. It is read before anything moves the reader off the
                            // start tag.
                            string transmissionModePropertiesType = reader[XML_ATTRIBUTE_CLASS];
                            switch (transmissionModePropertiesType) {
                                case XML_CLASS_MLLP_MODE_PROPERTIES:
                                    // The new MLLPModeProperties reads the whole element itself;
                                    // from then on Type reports the MLLP variant.
                                    TransmissionModeProperties = new MLLPModeProperties();
                                    (TransmissionModeProperties as MLLPModeProperties).ReadXml(reader);
                                    break;
                                default:
                                    // Any other class value, or a missing attribute (null matches
                                    // no case), skips the element and its subtree.
                                    // TransmissionModeProperties is left as it was.
                                    reader.Skip();
                                    break;
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_SERVER_MODE) {
                            // ReadElementString returns the text content and moves past the end
                            // tag. Boolean and numeric text is converted by FormatUtil rather than
                            // here.
                            ServerMode = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RECONNECT_INTERVAL) {
                            ReconnectInterval = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RECEIVE_TIMEOUT) {
                            ReceiveTimeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_BUFFER_SIZE) {
                            BufferSize = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_MAX_CONNECTIONS) {
                            MaxConnections = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_KEEP_CONNECTION_OPEN) {
                            KeepConnectionOpen = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_PROCESS_BATCH) {
                            ProcessBatch = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_BINARY) {
                            DataTypeBinary = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHARSET_ENCODING) {
                            // String values are stored as read, with no parsing. An empty element
                            // yields an empty string.
                            CharsetEncoding = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPOND_ON_NEW_CONNECTION) {
                            RespondOnNewConnection = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_ADDRESS) {
                            ResponseAddress = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_PORT) {
                            ResponsePort = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else {
                            // Unknown children are skipped together with their subtree, so input
                            // may carry elements this class does not model. Those elements are not
                            // written back by WriteXml.
                            reader.Skip();
                        }
                    }

                    // Consumes this element's closing tag so the caller continues after it.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Children are written in a fixed order, while ReadXml accepts them in any order because
        /// it dispatches by name. The wrapper around the transmission mode is the only element this
        /// class opens itself.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            // Nested settings are written through XmlUtil.WriteXmlSerializable under the element
            // name that ReadXml looks for.
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES, ListenerConnectorProperties);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);

            // The transmission mode is written only when it is set. The wrapper is opened here and
            // the mode's own WriteXml fills in its attributes and content.
            if (TransmissionModeProperties != null) {
                writer.WriteStartElement(XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES);
                TransmissionModeProperties.WriteXml(writer);
                writer.WriteEndElement();
            }

            // bool.ToString writes True or False, and the read side hands that text to
            // FormatUtil.TryParseBool. Scalar values are written even when they are defaults.
            writer.WriteElementString(XML_ELEMENT_SERVER_MODE, ServerMode.ToString());
            writer.WriteElementString(XML_ELEMENT_RECONNECT_INTERVAL, ReconnectInterval.ToString());
            writer.WriteElementString(XML_ELEMENT_RECEIVE_TIMEOUT, ReceiveTimeout.ToString());
            writer.WriteElementString(XML_ELEMENT_BUFFER_SIZE, BufferSize.ToString());
            writer.WriteElementString(XML_ELEMENT_MAX_CONNECTIONS, MaxConnections.ToString());
            writer.WriteElementString(XML_ELEMENT_KEEP_CONNECTION_OPEN, KeepConnectionOpen.ToString());
            writer.WriteElementString(XML_ELEMENT_PROCESS_BATCH, ProcessBatch.ToString());
            writer.WriteElementString(XML_ELEMENT_DATA_TYPE_BINARY, DataTypeBinary.ToString());
            writer.WriteElementString(XML_ELEMENT_CHARSET_ENCODING, CharsetEncoding);
            writer.WriteElementString(XML_ELEMENT_RESPOND_ON_NEW_CONNECTION, RespondOnNewConnection.ToString());
            writer.WriteElementString(XML_ELEMENT_RESPONSE_ADDRESS, ResponseAddress);
            writer.WriteElementString(XML_ELEMENT_RESPONSE_PORT, ResponsePort.ToString());
        }
    }




    /**********************************************************************************************
     * QueueConnectorProperties
     *********************************************************************************************/
    public class QueueConnectorProperties : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ELEMENT_QUEUE_ENABLED = "queueEnabled";
        public const string XML_ELEMENT_SEND_FIRST = "sendFirst";
        public const string XML_ELEMENT_RETRY_INTERVAL_MILLIS = "retryIntervalMillis";
        public const string XML_ELEMENT_REGENERATE_TEMPLATE = "regenerateTemplate";
        public const string XML_ELEMENT_RETRY_COUNT = "retryCount";
        public const string XML_ELEMENT_ROTATE = "rotate";
        public const string XML_ELEMENT_THREAD_COUNT = "threadCount";

        /// <summary>
        /// Only a version attribute is read and written here. The connector classes carry both
        /// class and version.
        /// </summary>
        public string Version { get; set; }
        public bool QueueEnabled { get; set; }
        public bool SendFirst { get; set; }
        public int RetryIntervalMillis { get; set; }
        public bool RegenerateTemplate { get; set; }
        public int RetryCount { get; set; }
        public bool Rotate { get; set; }
        public int ThreadCount { get; set; }

        public XmlSchema GetSchema() { return null; } // required for XmlSerializable interface

        /// <summary>
        /// Both dispatcher classes call this with the reader on their queueConnectorProperties
        /// element. It must leave the reader past that element's end tag so their loops continue
        /// correctly.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // An empty <queueConnectorProperties/> leaves every value at its default and skips
                // ReadEndElement.
                bool isEmpty = reader.IsEmptyElement;
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmpty) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_QUEUE_ENABLED) {
                            // A repeated child overwrites the earlier value, so the last
                            // occurrence in the document wins.
                            QueueEnabled = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEND_FIRST) {
                            SendFirst = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RETRY_INTERVAL_MILLIS) {
                            RetryIntervalMillis = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_REGENERATE_TEMPLATE) {
                            RegenerateTemplate = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RETRY_COUNT) {
                            RetryCount = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_ROTATE) {
                            Rotate = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_THREAD_COUNT) {
                            ThreadCount = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else {
                            // Skipping unknown children keeps the loop advancing. Without it the
                            // reader would stay on the same element.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// All seven values are written every time, so the output always has the full set of
        /// children regardless of what was read.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_QUEUE_ENABLED, QueueEnabled.ToString());
            writer.WriteElementString(XML_ELEMENT_SEND_FIRST, SendFirst.ToString());
            writer.WriteElementString(XML_ELEMENT_RETRY_INTERVAL_MILLIS, RetryIntervalMillis.ToString());
            writer.WriteElementString(XML_ELEMENT_REGENERATE_TEMPLATE, RegenerateTemplate.ToString());
            writer.WriteElementString(XML_ELEMENT_RETRY_COUNT, RetryCount.ToString());
            writer.WriteElementString(XML_ELEMENT_ROTATE, Rotate.ToString());
            writer.WriteElementString(XML_ELEMENT_THREAD_COUNT, ThreadCount.ToString());
        }
    }

    /**********************************************************************************************
     * ResponseConnectorProperties
     *********************************************************************************************/
    public class ResponseConnectorProperties : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ELEMENT_RESPONSE_VARIABLE = "responseVariable";
        public const string XML_ELEMENT_DEFAULT_QUEUE_ON_RESPONSES = "defaultQueueOnResponses";
        public const string XML_ELEMENT_DEFAULT_QUEUE_OFF_RESPONSES = "defaultQueueOffResponses";
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// These backing fields stay null until a getter or setter touches them. The Contains
        /// checks read the fields directly so that asking does not allocate a list.
        /// </summary>
        private List<string> _defaultQueueOnResponses;
        private List<string> _defaultQueueOffResponses;

        public string Version { get; set; }
        public string ResponseVariable { get; set; }
        /// <summary>
        /// The list is created empty on first read, so ReadXml and callers can Add without a null
        /// check. Assigning null resets it, and the next read creates a new empty list.
        /// </summary>
        public List<string> DefaultQueueOnResponses {
            get {
                if (_defaultQueueOnResponses == null) {
                    _defaultQueueOnResponses = new List<string>();
                }
                return _defaultQueueOnResponses;
            }
            set { _defaultQueueOnResponses = value; }
        }
        public bool ContainsDefaultQueueOnResponse {
            // Tests the field before calling the getter, so an untouched instance gains no list.
            // For example, after reading <defaultQueueOnResponses/> the getter is never called and
            // this stays false.
            get { return _defaultQueueOnResponses != null && DefaultQueueOnResponses.Count > 0; }
        }
        public List<string> DefaultQueueOffResponses {
            get {
                if (_defaultQueueOffResponses == null) {
                    _defaultQueueOffResponses = new List<string>();
                }
                return _defaultQueueOffResponses;
            }
            set { _defaultQueueOffResponses = value; }
        }
        public bool ContainsDefaultQueueOffResponse {
            get { return _defaultQueueOffResponses != null && DefaultQueueOffResponses.Count > 0; }
        }

        public XmlSchema GetSchema() { return null; } // required for XmlSerializable interface

        /// <summary>
        /// Two children hold lists of string elements. Each is read by an inner loop with the same
        /// empty-element, skip and end-tag rules as the outer loop.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmpty) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_RESPONSE_VARIABLE) {
                            ResponseVariable = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DEFAULT_QUEUE_ON_RESPONSES) {
                            // Kept apart from the outer isEmpty because the wrapper can be empty
                            // while its parent is not. Without it, ReadEndElement would consume
                            // the parent's closing tag.
                            bool defaultQueueOnResponseIsEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!defaultQueueOnResponseIsEmptyElement) {
                                while (reader.MoveToContent() == XmlNodeType.Element) {
                                    if (reader.LocalName == XML_ELEMENT_STRING) {
                                        // Appends to whatever the list already holds, so a
                                        // repeated wrapper element or a reused instance
                                        // accumulates entries. For example, string children A then
                                        // B give the list [A, B] in document order.
                                        DefaultQueueOnResponses.Add(reader.ReadElementString());
                                    }
                                    else {
                                        // Non-string children inside the wrapper are dropped with
                                        // their subtree.
                                        reader.Skip();
                                    }
                                }

                                // Closes the wrapper, and the outer loop continues with the next
                                // child of this element.
                                reader.ReadEndElement();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_DEFAULT_QUEUE_OFF_RESPONSES) {
                            bool defaultQueueOffResponseIsEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!defaultQueueOffResponseIsEmptyElement) {
                                while (reader.MoveToContent() == XmlNodeType.Element) {
                                    if (reader.LocalName == XML_ELEMENT_STRING) {
                                        // Off-responses are collected exactly like on-responses,
                                        // appending in document order.
                                        DefaultQueueOffResponses.Add(reader.ReadElementString());
                                    }
                                    else {
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// responseVariable is always written. Each list wrapper appears only when its list exists
        /// and has entries, so an empty list writes nothing and reads back as an unallocated list.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_RESPONSE_VARIABLE, ResponseVariable);

            if (ContainsDefaultQueueOnResponse) {
                writer.WriteStartElement(XML_ELEMENT_DEFAULT_QUEUE_ON_RESPONSES);
                // Each entry becomes one string element in list order, the same shape the inner
                // read loop expects.
                foreach (string onResponse in DefaultQueueOnResponses) {
                    writer.WriteElementString(XML_ELEMENT_STRING, onResponse);
                }
                writer.WriteEndElement();
            }

            if (ContainsDefaultQueueOffResponse) {
                writer.WriteStartElement(XML_ELEMENT_DEFAULT_QUEUE_OFF_RESPONSES);
                foreach (string offResponse in DefaultQueueOffResponses) {
                    writer.WriteElementString(XML_ELEMENT_STRING, offResponse);
                }
                writer.WriteEndElement();
            }
        }
    }

    /**********************************************************************************************
     * TCPDispatcherProperties
     *********************************************************************************************/
    public class TcpDispatcherProperties : IConnectorProperties, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES = "transmissionModeProperties";
        public const string XML_ELEMENT_REMOTE_ADDRESS = "remoteAddress";
        public const string XML_ELEMENT_REMOTE_PORT = "remotePort";
        public const string XML_ELEMENT_OVERRIDE_LOCAL_BINDING = "overrideLocalBinding";
        public const string XML_ELEMENT_LOCAL_ADDRESS = "localAddress";
        public const string XML_ELEMENT_LOCAL_PORT = "localPort";
        public const string XML_ELEMENT_SEND_TIMEOUT = "sendTimeout";
        public const string XML_ELEMENT_BUFFER_SIZE = "bufferSize";
        public const string XML_ELEMENT_KEEP_CONNECTION_OPEN = "keepConnectionOpen";
        public const string XML_ELEMENT_RESPONSE_TIMEOUT = "responseTimeout";
        public const string XML_ELEMENT_IGNORE_RESPONSE = "ignoreResponse";
        public const string XML_ELEMENT_QUEUE_ON_RESPONSE_TIMEOUT = "queueOnResponseTimeout";
        public const string XML_ELEMENT_PROCESS_HL7_ACK = "processHL7ACK";
        public const string XML_ELEMENT_DATA_TYPE_BINARY = "dataTypeBinary";
        public const string XML_ELEMENT_CHARSET_ENCODING = "charsetEncoding";
        public const string XML_ELEMENT_TEMPLATE = "template";
        /// <summary>
        /// This is the same value as the receiver's constant, and the two must stay equal for both
        /// classes to recognise the MLLP mode.
        /// </summary>
        public const string XML_CLASS_MLLP_MODE_PROPERTIES = "com.mirth.connect.plugins.mllpmode.MLLPModeProperties";

        /// <summary>
        /// For example, with an MLLPModeProperties mode this returns TCP_DISPATCHER_MLLP_OUTPUT.
        /// With a null or unrecognised mode it returns TCP_DISPATCHER_OUTPUT.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return TransmissionModeProperties is MLLPModeProperties ? BaseDataflowSegmentItemType.TCP_DISPATCHER_MLLP_OUTPUT : BaseDataflowSegmentItemType.TCP_DISPATCHER_OUTPUT; } }
        public string Class { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Stays null until a queueConnectorProperties element is read or the property is assigned.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }
        public string RemoteAddress { get; set; }
        public int RemotePort { get; set; }
        public bool OverrideLocalBinding { get; set; }
        public string LocalAddress { get; set; }
        public int LocalPort { get; set; }
        public int SendTimeout { get; set; }
        public int BufferSize { get; set; }
        public bool KeepConnectionOpen { get; set; }
        public int ResponseTimeout { get; set; }
        public bool IgnoreResponse { get; set; }
        public bool QueueOnResponseTimeout { get; set; }
        public bool ProcessHL7ACK { get; set; }
        public bool DataTypeBinary { get; set; }
        public string CharsetEncoding { get; set; }
        public string Template { get; set; }

        public ITransmissionModeProperties TransmissionModeProperties { get; set; }

        public XmlSchema GetSchema() { return null; } // required for XmlSerializable interface

        /// <summary>
        /// Follows the receiver's pattern with the dispatcher's element set. Queue settings are
        /// delegated to QueueConnectorProperties.ReadXml, and the transmission mode is selected by
        /// its class attribute.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmpty) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES) {
                            // A fresh object is created per occurrence, so settings from an
                            // earlier queueConnectorProperties element are discarded.
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES) {
                            string transmissionModePropertiesType = reader[XML_ATTRIBUTE_CLASS];
                            switch (transmissionModePropertiesType) {
                                case XML_CLASS_MLLP_MODE_PROPERTIES:
                                    TransmissionModeProperties = new MLLPModeProperties();
                                    (TransmissionModeProperties as MLLPModeProperties).ReadXml(reader);
                                    break;
                                default:
                                    // Unrecognised modes are dropped with their subtree. Type then
                                    // reports TCP_DISPATCHER_OUTPUT unless a mode was set before.
                                    reader.Skip();
                                    break;
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_REMOTE_ADDRESS) {
                            RemoteAddress = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REMOTE_PORT) {
                            // Port text goes through FormatUtil.TryParseInt. Nothing here checks
                            // that the result lies in a valid port range.
                            RemotePort = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_OVERRIDE_LOCAL_BINDING) {
                            OverrideLocalBinding = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCAL_ADDRESS) {
                            LocalAddress = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_LOCAL_PORT) {
                            LocalPort = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_SEND_TIMEOUT) {
                            SendTimeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_BUFFER_SIZE) {
                            BufferSize = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_KEEP_CONNECTION_OPEN) {
                            KeepConnectionOpen = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_TIMEOUT) {
                            ResponseTimeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_IGNORE_RESPONSE) {
                            IgnoreResponse = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_QUEUE_ON_RESPONSE_TIMEOUT) {
                            QueueOnResponseTimeout = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_PROCESS_HL7_ACK) {
                            ProcessHL7ACK = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_TYPE_BINARY) {
                            DataTypeBinary = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHARSET_ENCODING) {
                            CharsetEncoding = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TEMPLATE) {
                            // Template text is kept as one string. ReadElementString throws if the
                            // element contains child elements rather than plain text.
                            Template = reader.ReadElementString();
                        }
                        else {
                            // Unknown children are skipped so the loop keeps moving forward.
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes the class and version attributes, then queue settings, then the transmission mode
        /// if one is set, then scalar fields in a fixed order. The caller supplies the enclosing
        /// element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);

            // Without a mode, no wrapper is written. Reading the output back then leaves the mode
            // null and Type reports the non-MLLP variant.
            if (TransmissionModeProperties != null) {
                writer.WriteStartElement(XML_ELEMENT_TRANSMISSION_MODE_PROPERTIES);
                TransmissionModeProperties.WriteXml(writer);
                writer.WriteEndElement();
            }

            writer.WriteElementString(XML_ELEMENT_REMOTE_ADDRESS, RemoteAddress);
            writer.WriteElementString(XML_ELEMENT_REMOTE_PORT, RemotePort.ToString());
            writer.WriteElementString(XML_ELEMENT_OVERRIDE_LOCAL_BINDING, OverrideLocalBinding.ToString());
            writer.WriteElementString(XML_ELEMENT_LOCAL_ADDRESS, LocalAddress);
            writer.WriteElementString(XML_ELEMENT_LOCAL_PORT, LocalPort.ToString());
            writer.WriteElementString(XML_ELEMENT_SEND_TIMEOUT, SendTimeout.ToString());
            writer.WriteElementString(XML_ELEMENT_BUFFER_SIZE, BufferSize.ToString());
            writer.WriteElementString(XML_ELEMENT_KEEP_CONNECTION_OPEN, KeepConnectionOpen.ToString());
            writer.WriteElementString(XML_ELEMENT_RESPONSE_TIMEOUT, ResponseTimeout.ToString());
            writer.WriteElementString(XML_ELEMENT_IGNORE_RESPONSE, IgnoreResponse.ToString());
            writer.WriteElementString(XML_ELEMENT_QUEUE_ON_RESPONSE_TIMEOUT, QueueOnResponseTimeout.ToString());
            writer.WriteElementString(XML_ELEMENT_PROCESS_HL7_ACK, ProcessHL7ACK.ToString());
            writer.WriteElementString(XML_ELEMENT_DATA_TYPE_BINARY, DataTypeBinary.ToString());
            writer.WriteElementString(XML_ELEMENT_CHARSET_ENCODING, CharsetEncoding);
            // A null Template is still written as an element, so the set of children does not
            // depend on which values were set.
            writer.WriteElementString(XML_ELEMENT_TEMPLATE, Template);
        }
    }

    /**********************************************************************************************
     * VM Destination Properties
     *********************************************************************************************/
    public class VmDispatcherProperties : IConnectorProperties, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";
        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_CHANNEL_ID = "channelId";
        public const string XML_ELEMENT_CHANNEL_TEMPLATE = "channelTemplate";

        /// <summary>
        /// Type is fixed because this connector has no transmission mode that could change it.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return BaseDataflowSegmentItemType.VM_DISPATCHER; } }
        public string Class { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// The channel values are kept as plain strings with no parsing or validation.
        /// </summary>
        public string ChannelId { get; set; }
        public string ChannelTemplate { get; set; }

        public QueueConnectorProperties QueueConnectorProperties { get; set; }

        public XmlSchema GetSchema() { return null; } // required for XmlSerializable interface

        /// <summary>
        /// Reads the class and version attributes, at most one queue settings object, and two
        /// string children. Anything else is skipped, and the reader ends past this element's end
        /// tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element) {
                bool isEmpty = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmpty) {
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES) {
                            // Replaces any earlier queue settings, since each occurrence builds a
                            // new object.
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHANNEL_ID) {
                            ChannelId = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHANNEL_TEMPLATE) {
                            ChannelTemplate = reader.ReadElementString();
                        }
                        else {
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag only when the element had content, matching the
                    // isEmpty check above.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes, queue settings, then both channel strings in a fixed order. ReadXml
        /// accepts these children in any order.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);
            writer.WriteElementString(XML_ELEMENT_CHANNEL_ID, ChannelId);
            writer.WriteElementString(XML_ELEMENT_CHANNEL_TEMPLATE, ChannelTemplate);
        }
    }
}
