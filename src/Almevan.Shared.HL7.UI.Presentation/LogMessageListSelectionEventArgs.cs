using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a selection in the message list: the message element selected.
    /// </summary>
    public class LogMessageListSelectionEventArgs : EventArgs
    {
        public LogMessageListSelectionEventArgs(MessageSelectionArgs messageSelection)
        {
            MessageSelection = messageSelection;
        }

        public MessageSelectionArgs MessageSelection { get; private set; }
    }
}
