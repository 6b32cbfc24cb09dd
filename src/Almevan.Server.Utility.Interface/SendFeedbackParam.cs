/*
 * Feedback request: a free-text Message attribute on the parameter's element, with the call
 * context as its child element.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class SendFeedbackParam : CallParam, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_MESSAGE = "Message";

        public SendFeedbackParam() : base() { }

        public SendFeedbackParam(CallContext context, string message) : base(context)
        {
            Message = message;
        }

        public string Message { get; set; }

        #region IXmlSerializable implementation

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // Read before ReadStartElement, while the element's attributes are still current.
                // A missing attribute leaves Message null.
                Message = reader[XML_ATTRIBUTE_MESSAGE];
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Reads the Context child first, and any other children are skipped.
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // The attribute must be written before base.WriteXml adds the Context child element.
            writer.WriteAttributeString(XML_ATTRIBUTE_MESSAGE, Message);
            base.WriteXml(writer);
        }

        #endregion
    }
}
