using System;
using System.Collections.Generic;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of the elements selected in a message tree.
    /// </summary>
    public class MessageTreeSelectionListEventArgs : EventArgs
    {
        public MessageTreeSelectionListEventArgs(List<MessageTreeSelectionEventArgs> selectionList)
        {
            SelectionList = selectionList;
        }

        public List<MessageTreeSelectionEventArgs> SelectionList { get; private set; }
    }
}
