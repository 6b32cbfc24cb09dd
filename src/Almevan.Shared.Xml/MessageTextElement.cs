/*
 * Represents a text node as a MessageElement whose Value is the given text.
 */
using Almevan.Shared.Xml;

namespace Almevan.Shared.Xml
{
    public class MessageTextElement : MessageElement
    {
        public MessageTextElement(MessageElement parent, string text) : base(parent)
        {
            this.Value = text;
        }
    }
}
