/*
 * Maps a receiver's settings to and from one XML element. ReadXml takes the class and version
 * attributes from the start tag, then fills the script text and the nested poll and response
 * property objects from child elements in whatever order they appear. Nested objects get the
 * reader passed to their own ReadXml, so each consumes exactly its own element. WriteXml emits the
 * same data back in a fixed order: attributes, poll properties, response properties, script.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class JavaScriptReceiverProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_POLL_CONNECTOR_PROPERTIES = "pollConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_SCRIPT = "script";

        /// <summary>
        /// Fixed tag for the kind of dataflow item these settings configure; it does not depend on
        /// any property value.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get
            {
                return BaseDataflowSegmentItemType.JavaScriptReceiver;
            }
        }

        public string Class { get; set; }
        public string Version { get; set; }

        public string Script { get; set; }

        public PollConnectorProperties PollConnectorProperties { get; set; }

        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        /// <summary>
        /// No schema is supplied, so the XML shape is defined only by ReadXml and WriteXml.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // When the reader is not on or before an element, for example at end of input, nothing
            // is read and every property keeps its current value.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement, because after that call the reader sits on the
                // next node. A self-closing element such as <x/> has no content and no end tag, so
                // ReadEndElement must not run for it.
                bool isEmptyElement = reader.IsEmptyElement;
                // Attributes are read while the reader is still on the start tag; a missing
                // attribute gives null.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop ends at the first content node that is not an element, normally the
                    // closing tag. A repeated child overwrites the earlier value.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_POLL_CONNECTOR_PROPERTIES)
                        {
                            PollConnectorProperties = new PollConnectorProperties();
                            PollConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SCRIPT)
                        {
                            Script = reader.ReadElementString();
                        }
                        else
                        {
                            // Skip consumes the whole unknown subtree, so the loop always advances
                            // and unknown children are dropped.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// The caller writes the enclosing element. Attributes go first because XmlWriter does not
        /// accept attributes after child content has started.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            XmlUtil.WriteXmlSerializable<PollConnectorProperties>(writer, XML_ELEMENT_POLL_CONNECTOR_PROPERTIES, PollConnectorProperties);
            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);
            writer.WriteElementString(XML_ELEMENT_SCRIPT, Script);
        }
    }
}
