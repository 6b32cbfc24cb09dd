/*
 * Event data that carries a position index together with either a parsed message or its raw text.
 */
using System;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public class HL7MessageEventArgs : EventArgs
    {
        public HL7MessageEventArgs()
        {
        }

        /// <summary>
        /// Message is set and MessageText stays null, so handlers check which one is present.
        /// </summary>
        public HL7MessageEventArgs(int index, Message.Message message)
        {
            Index = index;
            Message = message;
        }

        public HL7MessageEventArgs(int index, String messageText)
        {
            Index = index;
            // Only the text is stored here, and Message stays null.
            MessageText = messageText;
        }

        public int Index { get; set; }

        public Message.Message Message { get; set; }
        public String MessageText { get; set; }

    }
}
