/*
 * The properties are set only by the constructor. Each instance carries one sent HL7 message text
 * and the response text received for it. It also carries the sender entry involved and the
 * message's position against the total count, so listeners can report progress.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of a message sent, with the response received.
    /// </summary>
    public class HL7MessageSenderMessageEventArgs : EventArgs
    {
        public HL7MessageSenderMessageEventArgs(HL7MessageSenderEntry entry, string messageSent, string messageReceived, int messageIndex, int totalMessageCount)
        {
            Entry = entry;
            MessageSent = messageSent;
            MessageReceived = messageReceived;
            MessageIndex = messageIndex;
            TotalMessageCount = totalMessageCount;
        }

        public HL7MessageSenderEntry Entry { get; private set; }

        public string MessageSent { get; private set; }

        public string MessageReceived { get; private set; }

        /// <summary>
        /// The index and total are stored as given, with no range check.
        /// </summary>
        public int MessageIndex { get; private set; }

        public int TotalMessageCount { get; private set; }
    }
}
