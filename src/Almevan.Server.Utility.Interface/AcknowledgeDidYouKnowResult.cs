/*
 * Result with no data of its own on the wire. ReadXml consumes the wrapper element and skips every
 * child, and WriteXml writes nothing, so the inherited ClientVersion is neither read nor written.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class AcknowledgeDidYouKnowResult : CallResult, IXmlSerializable
    {
        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // IsEmptyElement must be captured before ReadStartElement moves past the start
                // tag, because an element like <X/> has no end tag to read.
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion
    }
}
