/*
 * Event data in which a handler supplies ToolTip text for the given message element; ToolTip
 * starts out null.
 */
namespace Almevan.Shared.Xml.UI.Presentation
{
    public class MessageElementToolTipNeededEventArgs
    {
        public MessageElementToolTipNeededEventArgs(MessageElement messageElement)
        {
            MessageElement = messageElement;
        }

        public MessageElement MessageElement { get; set; }
        public string ToolTip { get; set; }
    }
}
