using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a message of a comparison edited by the user.
    /// </summary>
    public class MessageComparisonTextChangedEventArgs : EventArgs
    {
        public MessageComparisonTextChangedEventArgs(HL7MessageComparisonEntry hl7MessageComparisonEntry, MessageComparisonSide messageComparisonSide, string text)
        {
            HL7MessageComparisonEntry = hl7MessageComparisonEntry;
            MessageComparisonSide = messageComparisonSide;
            Text = text;
        }

        public HL7MessageComparisonEntry HL7MessageComparisonEntry { get; private set; }

        public MessageComparisonSide MessageComparisonSide { get; private set; }

        /// <summary>
        /// Gets the new text of the message.
        /// </summary>
        public string Text { get; private set; }
    }
}
