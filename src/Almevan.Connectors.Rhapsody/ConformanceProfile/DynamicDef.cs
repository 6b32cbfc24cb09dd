/*
 * Holds three acknowledgement-related attribute values of a conformance profile element and maps
 * them to and from XML through IXmlSerializable. ReadXml fills the properties from attributes and
 * skips any child elements. WriteXml emits only the attributes and leaves the enclosing element to
 * the caller.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// ReSharper disable VirtualMemberNeverOverridden.Global - For a base class exposed in an internal API, we don't need to worry about overriding.

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
    //For future extension of CP
    public class DynamicDef : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ACC_ACK = "AccAck";

        public const string XML_ATTRIBUTE_APP_ACK = "AppAck";

        public const string XML_ATTRIBUTE_MSG_ACK_MODE = "MsgAckMode";

        public DynamicDef() { }

        public DynamicDef(string accAck, string appAck, string msgAckMode)
        {
            AccAck = accAck;
            AppAck = appAck;
            MsgAckMode = msgAckMode;
        }

        public string AccAck { get; set; }

        public string AppAck { get; set; }

        public string MsgAckMode { get; set; }

        #region IXmlSerializable methods

        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on an element after skipping whitespace and similar nodes,
            // nothing is consumed and the properties keep their current values.
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Captured before ReadStartElement moves past the start tag, because a self-closing
            // element has no end tag and ReadEndElement must not be called for it.
            var isEmptyElement = reader.IsEmptyElement;

            // Attributes must be read while the reader is still on the start tag, and a missing
            // attribute yields null.
            AccAck = reader[XML_ATTRIBUTE_ACC_ACK];
            AppAck = reader[XML_ATTRIBUTE_APP_ACK];
            MsgAckMode = reader[XML_ATTRIBUTE_MSG_ACK_MODE];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Reserved For Future Extension
                reader.Skip();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ACC_ACK, AccAck);

            writer.WriteAttributeString(XML_ATTRIBUTE_APP_ACK, AppAck);

            writer.WriteAttributeString(XML_ATTRIBUTE_MSG_ACK_MODE, MsgAckMode);
        }
        #endregion
    }
}
