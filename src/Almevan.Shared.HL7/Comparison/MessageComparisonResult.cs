/*
 * Carries one step of a message-by-message comparison: the two messages, the differences found
 * between them, their positions in their own sequences, and a progression position measured
 * against the total message count. Two shorter constructors forward to the full one for the paired
 * case and the second-only case.
 */
using System.Collections.Generic;

using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Comparison
{
    public class MessageComparisonResult
    {
        #region Constructors

        /// <summary>
        /// Paired case: the single messageIndex is used for both message indexes and for the
        /// progression index, and no group identifier is set.
        /// </summary>
        public MessageComparisonResult(IMessage message1, IMessage message2, List<HL7MessageDifference> differences, int messageIndex, int messageCount)
            : this(message1, message2, null, differences, messageIndex, messageIndex, messageIndex, messageCount)
        {
        }

        /// <summary>
        /// Second-only case: Message1 and Differences are null and MessageIndex1 is -1. The -1
        /// marks that the result has no first-side message.
        /// </summary>
        public MessageComparisonResult(IMessage message2, MessageGroupIdentifier messageIdentifier, int messageIndex2, int progressionIndex, int messageCount)
            : this(null, message2, messageIdentifier, null, -1, messageIndex2, progressionIndex, messageCount)
        {
        }

        public MessageComparisonResult(IMessage message1, IMessage message2, MessageGroupIdentifier messageIdentifier, List<HL7MessageDifference> differences, int messageIndex1, int messageIndex2, int progressionIndex, int messageCount)
        {
            Message1 = message1;
            Message2 = message2;
            MessageIdentifier = messageIdentifier;
            Differences = differences;
            MessageIndex1 = messageIndex1;
            MessageIndex2 = messageIndex2;
            ProgessionIndex = progressionIndex;
            MessageCount = messageCount;
        }

        #endregion Constructors

        #region Public Properties

        public IMessage Message1 { get; set; }
        public IMessage Message2 { get; set; }

        public int MessageIndex1 { get; set; }
        public int MessageIndex2 { get; set; }

        public MessageGroupIdentifier MessageIdentifier { get; set; }

        public List<HL7MessageDifference> Differences { get; set; }

        /// <summary>
        /// Holds the progressionIndex constructor argument.
        /// </summary>
        public int ProgessionIndex { get; set; }
        public int MessageCount { get; set; }

        #endregion Public Properties
    }
}
