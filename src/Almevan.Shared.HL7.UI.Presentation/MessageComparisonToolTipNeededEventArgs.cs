using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a tool tip needed for a part of a message of a comparison; the handler sets the text.
    /// </summary>
    public class MessageComparisonToolTipNeededEventArgs : EventArgs
    {
        public MessageComparisonToolTipNeededEventArgs(HL7MessageComparisonEntry hl7MessageComparisonEntry, MessageComparisonSide messageComparisonSide, int startPosition, int endPosition)
        {
            HL7MessageComparisonEntry = hl7MessageComparisonEntry;
            MessageComparisonSide = messageComparisonSide;
            StartPosition = startPosition;
            EndPosition = endPosition;
        }

        public HL7MessageComparisonEntry HL7MessageComparisonEntry { get; private set; }

        public MessageComparisonSide MessageComparisonSide { get; private set; }

        public int StartPosition { get; private set; }

        public int EndPosition { get; private set; }

        public string ToolTipText { get; set; }
    }
}
