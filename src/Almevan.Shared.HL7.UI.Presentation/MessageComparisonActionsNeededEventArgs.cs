using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of actions needed on a text selection in a message of a comparison.
    /// </summary>
    public class MessageComparisonActionsNeededEventArgs : EventArgs
    {
        public MessageComparisonActionsNeededEventArgs(HL7MessageComparisonEntry hl7MessageComparisonEntry, MessageComparisonSide messageComparisonSide, TextSelectionActionsNeededEventArgs textSelectionActionsNeededArgs)
        {
            HL7MessageComparisonEntry = hl7MessageComparisonEntry;
            MessageComparisonSide = messageComparisonSide;
            TextSelectionActionsNeededArgs = textSelectionActionsNeededArgs;
        }

        public HL7MessageComparisonEntry HL7MessageComparisonEntry { get; private set; }

        public MessageComparisonSide MessageComparisonSide { get; private set; }

        /// <summary>
        /// Gets the text selection; the actions added to it are shown.
        /// </summary>
        public TextSelectionActionsNeededEventArgs TextSelectionActionsNeededArgs { get; private set; }
    }
}
