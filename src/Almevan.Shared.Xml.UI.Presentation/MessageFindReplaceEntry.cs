/*
 * Pairs a message with an XPath for find-and-replace; both values are set only by the constructor.
 */
namespace Almevan.Shared.Xml.UI.Presentation
{
    public class MessageFindReplaceEntry
    {
        public MessageFindReplaceEntry(IMessageWithSpecialParts message, string xPath)
        {
            Message = message;
            XPath = xPath;
        }

        public IMessageWithSpecialParts Message { get; private set; }
        public string XPath { get; private set; }
    }
}
