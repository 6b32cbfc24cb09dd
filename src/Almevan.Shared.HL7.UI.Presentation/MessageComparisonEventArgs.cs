using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a message comparison (a message sent and the response received).
    /// </summary>
    public class MessageComparisonEventArgs : EventArgs
    {
        public MessageComparisonEventArgs(HL7MessageComparisonEntry hl7MessageComparisonEntry)
        {
            HL7MessageComparisonEntry = hl7MessageComparisonEntry;
        }

        public HL7MessageComparisonEntry HL7MessageComparisonEntry { get; private set; }
    }
}
