/*
 * Reads and writes a JavaScript dispatcher connector's settings as XML: the class and version
 * attributes, a script string, and a queue section. On reading, the queue section goes to
 * QueueConnectorProperties.ReadXml; on writing, it goes to XmlUtil.WriteXmlSerializable. Reading
 * accepts children in any order and skips unknown ones, while writing always puts the queue
 * section before the script.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class JavaScriptDispatcherProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_SCRIPT = "script";

        public BaseDataflowSegmentItemType Type
        {
            get
            {
                return BaseDataflowSegmentItemType.JavaScriptDispatcher;
            }
        }

        public string Class { get; set; }
        public string Version { get; set; }

        public string Script { get; set; }

        public QueueConnectorProperties QueueConnectorProperties { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement, because a self-closing element has no end tag for
                // ReadEndElement to consume.
                bool isEmptyElement = reader.IsEmptyElement;
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // A repeated element overwrites the earlier value.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES)
                        {
                            // The nested ReadXml reads through the child's end tag and leaves the
                            // reader on the next sibling.
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCRIPT)
                        {
                            Script = reader.ReadElementString();
                        }
                        else
                        {
                            // Unknown elements are passed over together with their subtree.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The caller owns the enclosing element. Attributes are written before any child element,
        /// as XmlWriter requires.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            XmlUtil.WriteXmlSerializable<QueueConnectorProperties>(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);
            writer.WriteElementString(XML_ELEMENT_SCRIPT, Script);
        }
    }
}
