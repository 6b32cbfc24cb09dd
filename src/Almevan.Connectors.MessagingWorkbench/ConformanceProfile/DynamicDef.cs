/*
 * Holds three acknowledgement settings and moves them to and from XML as attributes of one
 * element. Reading ignores any child elements. Writing emits the three attributes in a fixed order
 * and leaves the enclosing element tags to the caller.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class DynamicDef : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ACC_ACK = "AccAck";
        public const string XML_ATTRIBUTE_APP_ACK = "AppAck";
        public const string XML_ATTRIBUTE_MSG_ACK_MODE = "MsgAckMode";

        public DynamicDef()
        {
        }

        /// <summary>
        /// Sets all three values in one step, as the profile factory does with fixed strings.
        /// </summary>
        public DynamicDef(string accAck, string appAck, string msgAckMode)
        {
            AccAck = accAck;
            AppAck = appAck;
            MsgAckMode = msgAckMode;
        }

        public string AccAck { get; set; }

        public string AppAck { get; set; }

        public string MsgAckMode { get; set; }
        
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on an element after skipping whitespace and comments, nothing
            // is read and all three properties keep their previous values.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // All attributes are read while the reader is still on the start tag, and the
                // empty flag is captured first, because ReadStartElement moves past that tag.
                bool isEmptyElement = reader.IsEmptyElement;
                AccAck = reader[XML_ATTRIBUTE_ACC_ACK];
                AppAck = reader[XML_ATTRIBUTE_APP_ACK];
                MsgAckMode = reader[XML_ATTRIBUTE_MSG_ACK_MODE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Only attributes are written here, so this must run right after the caller's
        /// WriteStartElement and before any child content.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ACC_ACK, AccAck);
            writer.WriteAttributeString(XML_ATTRIBUTE_APP_ACK, AppAck);
            writer.WriteAttributeString(XML_ATTRIBUTE_MSG_ACK_MODE, MsgAckMode);
        }
    }
}
