/*
 * Extends action-request event data with the message elements passed in as the current selection.
 */
using System.Collections.Generic;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class MessageListActionsNeededEventArgs : ActionsNeededEventArgs
    {
        public MessageListActionsNeededEventArgs(List<MessageElement> selectedElements)
        {
            SelectedElements = selectedElements;
        }

        public List<MessageElement> SelectedElements { get; private set; }
    }
}
