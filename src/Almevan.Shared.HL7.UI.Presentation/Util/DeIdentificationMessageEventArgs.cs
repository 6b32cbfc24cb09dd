using System;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of a message de-identified, with the progress of the de-identification.
    /// </summary>
    public class DeIdentificationMessageEventArgs : EventArgs
    {
        public DeIdentificationMessageEventArgs(Message.Message originalMessage, Message.Message deIdentifiedMessage, int messageIndex, int totalMessageCount)
        {
            OriginalMessage = originalMessage;
            DeIdentifiedMessage = deIdentifiedMessage;
            MessageIndex = messageIndex;
            TotalMessageCount = totalMessageCount;
        }

        public Message.Message OriginalMessage { get; private set; }

        public Message.Message DeIdentifiedMessage { get; private set; }

        /// <summary>
        /// Gets the number of messages de-identified so far.
        /// </summary>
        public int MessageIndex { get; private set; }

        /// <summary>
        /// Gets the number of messages to de-identify (int.MaxValue when unknown).
        /// </summary>
        public int TotalMessageCount { get; private set; }
    }
}
