/*
 * Holds the settings of a database dispatcher, namely driver, URL, credentials, query, a script
 * flag and nested queue settings, and converts them to and from a properties element.
 * Connector.ReadXml creates it when the class attribute matches, then passes it the reader on the
 * start tag. ReadXml keeps the class and version attributes so that WriteXml can emit them again
 * inside the element that Connector.WriteXml opens.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Xml.Schema;

namespace Almevan.Connectors.Mirth3
{
    public class DatabaseDispatcherProperties : IConnectorProperties, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_DRIVER = "driver";
        public const string XML_ELEMENT_URL = "url";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_QUERY = "query";
        public const string XML_ELEMENT_USE_SCRIPT = "useScript";

        #region Public Properties

        public BaseDataflowSegmentItemType Type
        {
            get { return BaseDataflowSegmentItemType.Database_Dispatcher; }
        }

        /// <summary>
        /// This is filled from the class attribute on read and written back unchanged, which lets
        /// Connector.ReadXml recognise the element when the output is reloaded.
        /// </summary>
        public String Class { get; set; }
        public String Version { get; set; }
        public String Driver { get; set; }
        public String Url { get; set; }
        public String Username { get; set; }
        public String Password { get; set; }
        public String Query { get; set; }
        public Boolean UseScript { get; set; }

        /// <summary>
        /// This stays null unless a queueConnectorProperties element was read or a value was
        /// assigned. Each such element replaces the previous instance.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }
        
        #endregion

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // As in Connector.ReadXml, emptiness must be checked before ReadStartElement. A
                // self-closing properties element has no end tag for ReadEndElement to consume.
                Boolean isEmpty = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    // Children may come in any order. Unknown elements are skipped whole, so the
                    // loop always moves forward until the closing tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES)
                        {
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DRIVER)
                            Driver = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_URL)
                            Url = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                            Username = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                            Password = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_QUERY)
                            Query = reader.ReadElementString();

                        else if (reader.LocalName == XML_ELEMENT_USE_SCRIPT)
                            UseScript = FormatUtil.TryParseBool(reader.ReadElementString());
       
                        else
                            reader.Skip();
                    }//End: While move to content is Element

                    // This consumes </properties>, so Connector.ReadXml resumes at the next
                    // sibling element.
                    reader.ReadEndElement();
                }
            }//End Move to content
        }
        public void WriteXml(XmlWriter writer)
        {
            // Both attributes must be written before the first child element, since the writer
            // cannot add attributes once element content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            XmlUtil.WriteXmlSerializable<QueueConnectorProperties>(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);
            writer.WriteElementString(XML_ELEMENT_DRIVER, Driver);
            writer.WriteElementString(XML_ELEMENT_URL, Url);
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);
            writer.WriteElementString(XML_ELEMENT_QUERY, Query);
            // UseScript is written as "True" or "False" and parsed back through
            // FormatUtil.TryParseBool on read.
            writer.WriteElementString(XML_ELEMENT_USE_SCRIPT, UseScript.ToString());
        }
    }
}
