/*
 * Holds a receiver's connection settings and moves them between object and XML form. It reads and
 * writes the same lookup, factory, credential, destination, topic and client fields as
 * JmsDispatcherProperties. It adds a selector, a reconnect interval in milliseconds, a
 * durable-topic flag and nested response properties in place of the template and queue properties.
 * ReadXml accepts child elements in any order and skips unknown ones. WriteXml emits all fields in
 * one fixed order after the class and version attributes.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class JmsReceiverProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_USE_JNDI = "useJndi";
        public const string XML_ELEMENT_JNDI_PROVIDER_URL = "jndiProviderUrl";
        public const string XML_ELEMENT_JNDI_INITIAL_CONTEXT_FACTORY = "jndiInitialContextFactory";
        public const string XML_ELEMENT_JNDI_CONNECTION_FACTORY_NAME = "jndiConnectionFactoryName";
        public const string XML_ELEMENT_CONNECTION_FACTORY_CLASS = "connectionFactoryClass";
        public const string XML_ELEMENT_CONNECTION_PROPERTIES = "connectionProperties";
        public const string XML_ELEMENT_STRING = "string";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_DESTINATION_NAME = "destinationName";
        public const string XML_ELEMENT_TOPIC = "topic";
        public const string XML_ELEMENT_CLIENT_ID = "clientId";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_SELECTOR = "selector";
        public const string XML_ELEMENT_RECONNECT_INTERVAL_MILLIS = "reconnectIntervalMillis";
        public const string XML_ELEMENT_DURABLE_TOPIC = "durableTopic";

        /// <summary>
        /// Only a connectionProperties element whose class attribute equals this value is parsed;
        /// any other is skipped.
        /// </summary>
        public const string XML_CLASS_LINKED_HASH_SET = "linked-hash-set";

        /// <summary>
        /// Starts as null and is filled lazily by the ConnectionProperties getter.
        /// </summary>
        private IElementList _connectionProperties = null;

        /// <summary>
        /// Reports Queue as this item's dataflow type. The value is fixed and independent of the
        /// Topic or DurableTopic flags.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get
            {
                return BaseDataflowSegmentItemType.Queue;
            }
        }

        public string Class { get; set; }
        public string Version { get; set; }

        public bool UseJndi { get; set; }
        public string JndiProviderUrl { get; set; }
        public string JndiInitialContextFactory { get; set; }
        public string JndiConnectionFactoryName { get; set; }
        public string ConnectionFactoryClass { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DestinationName { get; set; }
        public bool Topic { get; set; }
        public string ClientId { get; set; }
        public string Selector { get; set; }
        /// <summary>
        /// Filled from text by FormatUtil.TryParseInt and written back with int.ToString. For
        /// example, "5000" reads as 5000 and is written as "5000".
        /// </summary>
        public int ReconnectIntervalMillis { get; set; }
        public bool DurableTopic { get; set; }

        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        /// <summary>
        /// Lazy creation means the getter hands back an empty LinkedHashSet instead of null, even
        /// right after the setter was given null. WriteXml depends on this.
        /// </summary>
        public IElementList ConnectionProperties
        {
            get
            {
                if (_connectionProperties == null)
                {
                    _connectionProperties = new LinkedHashSet();
                }
                return _connectionProperties;
            }
            set
            {
                _connectionProperties = value;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace, comments and processing instructions first. When no
            // element follows, the method returns without changing any property.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement. A self-closing <x/> is consumed entirely by that
                // call and has no end tag, so the loop and ReadEndElement are skipped.
                bool isEmptyElement = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Each branch consumes exactly one child element, so the next MoveToContent
                    // lands on the following sibling or on the parent's end tag, which ends the
                    // loop.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_USE_JNDI)
                        {
                            // Booleans arrive as text and are converted by
                            // FormatUtil.TryParseBool, so its rules decide the value of malformed
                            // or empty input.
                            UseJndi = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_JNDI_PROVIDER_URL)
                        {
                            JndiProviderUrl = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_JNDI_INITIAL_CONTEXT_FACTORY)
                        {
                            JndiInitialContextFactory = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_JNDI_CONNECTION_FACTORY_NAME)
                        {
                            JndiConnectionFactoryName = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CONNECTION_FACTORY_CLASS)
                        {
                            ConnectionFactoryClass = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_CONNECTION_PROPERTIES)
                        {
                            // The class attribute is read on the start tag, before either branch
                            // below moves the reader.
                            string elementClass = reader[XML_ATTRIBUTE_CLASS];
                            if (elementClass == XML_CLASS_LINKED_HASH_SET)
                            {
                                // The fresh set is stored through the property and then parsed in
                                // place, so the parsed contents are what ConnectionProperties
                                // returns. When the attribute does not match, Skip below leaves
                                // whatever set was there before.
                                ConnectionProperties = new LinkedHashSet();
                                (ConnectionProperties as LinkedHashSet).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                        {
                            Username = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                        {
                            Password = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_DESTINATION_NAME)
                        {
                            DestinationName = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TOPIC)
                        {
                            Topic = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CLIENT_ID)
                        {
                            ClientId = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            // A new instance replaces any earlier one, so a repeated element keeps
                            // only the last copy.
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SELECTOR)
                        {
                            Selector = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_RECONNECT_INTERVAL_MILLIS)
                        {
                            // Integer text goes through FormatUtil.TryParseInt, which decides the
                            // result for non-numeric input.
                            ReconnectIntervalMillis = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_DURABLE_TOPIC)
                        {
                            DurableTopic = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else
                        {
                            // Skip moves past the whole unknown element, including its children,
                            // so the loop never stalls on it.
                            reader.Skip();
                        }
                    }
                    // Consumes the parent's closing tag so the caller resumes after this element.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes and children only, since the caller owns the enclosing element.
        /// Attributes must precede any element write.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_USE_JNDI, UseJndi.ToString());
            writer.WriteElementString(XML_ELEMENT_JNDI_PROVIDER_URL, JndiProviderUrl);
            writer.WriteElementString(XML_ELEMENT_JNDI_INITIAL_CONTEXT_FACTORY, JndiInitialContextFactory);
            writer.WriteElementString(XML_ELEMENT_JNDI_CONNECTION_FACTORY_NAME, JndiConnectionFactoryName);
            writer.WriteElementString(XML_ELEMENT_CONNECTION_FACTORY_CLASS, ConnectionFactoryClass);
            // Always written, even when the set is empty, because the getter never yields null.
            // The set writes what goes inside the tags.
            writer.WriteStartElement(XML_ELEMENT_CONNECTION_PROPERTIES);
            ConnectionProperties.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);
            writer.WriteElementString(XML_ELEMENT_DESTINATION_NAME, DestinationName);
            writer.WriteElementString(XML_ELEMENT_TOPIC, Topic.ToString());
            writer.WriteElementString(XML_ELEMENT_CLIENT_ID, ClientId);
            // Placed between the client id and the selector. The read side does not depend on this
            // position.
            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);
            writer.WriteElementString(XML_ELEMENT_SELECTOR, Selector);
            writer.WriteElementString(XML_ELEMENT_RECONNECT_INTERVAL_MILLIS, ReconnectIntervalMillis.ToString());
            // Written as "True" or "False" by bool.ToString.
            writer.WriteElementString(XML_ELEMENT_DURABLE_TOPIC, DurableTopic.ToString());
        }
    }
}
