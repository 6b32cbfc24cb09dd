/*
 * Reads and writes the listener section nested inside a receiver's properties: a version attribute
 * plus host and port child elements. The parent's ReadXml calls ReadXml while the reader sits on
 * the listenerConnectorProperties element, and this method consumes that element through its end
 * tag. WriteXml emits host and then port.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class ListenerConnectorProperties : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_HOST = "host";
        public const string XML_ELEMENT_PORT = "port";

        public string Version { get; set; }

        public string Host { get; set; }
        public int Port { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement, because for a self-closing element there is no end
                // tag to consume.
                bool isEmptyElement = reader.IsEmptyElement;
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Children may come in any order, and a repeated one overwrites the earlier
                    // value.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_HOST)
                        {
                            Host = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PORT)
                        {
                            // The port text goes through FormatUtil.TryParseInt and comes back out
                            // through ToString.
                            Port = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else
                        {
                            // Unknown children are skipped with their subtree.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The caller writes the enclosing element; the attribute comes before the child elements.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_HOST, Host);
            writer.WriteElementString(XML_ELEMENT_PORT, Port.ToString());
        }
    }
}
