/*
 * Carries an acknowledgement of a did-you-know item as three values: an id, whether learn more was
 * clicked, and a duration. It round-trips them through XML as attributes of the element, and hands
 * the rest of the element's serialization to the CallParam base class. Reading mirrors writing:
 * the attributes come first, then the base content.
 */
using Almevan.Shared.Util;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class AcknowledgeDidYouKnowParam : CallParam, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_LEARN_MORE_CLICKED = "LearnMoreClicked";
        public const string XML_ATTRIBUTE_DURATION = "Duration";

        public AcknowledgeDidYouKnowParam() : base() { }

        public AcknowledgeDidYouKnowParam(CallContext context, int id, bool learnMoreClicked, int duration) : base(context)
        {
            Id = id;
            LearnMoreClicked = learnMoreClicked;
            Duration = duration;
        }

        public int Id { get; set; }
        public bool LearnMoreClicked { get; set; }
        public int Duration { get; set; }

        #region IXmlSerializable implementation

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because afterwards IsEmptyElement would
                // describe the next node instead of this one.
                bool isEmpty = reader.IsEmptyElement;

                // Attributes must be read while the reader is still on the start tag;
                // ReadStartElement moves past them.
                Id = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ID]);
                LearnMoreClicked = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LEARN_MORE_CLICKED]);
                Duration = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_DURATION]);

                reader.ReadStartElement();

                // A self-closing element has no end tag, so ReadEndElement is skipped for it.
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    // Any child elements the base class left unread are skipped, so the reader
                    // reaches this element's end tag.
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
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id.ToString());
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_LEARN_MORE_CLICKED, LearnMoreClicked.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_DURATION, Duration.ToString());
            base.WriteXml(writer);
        }

        #endregion
    }
}
