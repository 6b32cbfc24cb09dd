using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of a change of the entry being sent.
    /// </summary>
    public class HL7MessageSenderEntryEventArgs : EventArgs
    {
        public HL7MessageSenderEntryEventArgs(HL7MessageSenderEntry entry)
        {
            Entry = entry;
        }

        public HL7MessageSenderEntry Entry { get; private set; }
    }
}
