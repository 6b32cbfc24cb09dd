using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the HL7 message sender: the messages to send, the connection and how to send them.
    /// </summary>
    public class HL7MessageSenderModel
    {
        public HL7MessageSenderModel()
        {
            MessageSenderEntries = new List<HL7MessageSenderEntry>();
            ConnectionAttempts = 1;
        }

        /// <summary>
        /// Gets the messages to send.
        /// </summary>
        public List<HL7MessageSenderEntry> MessageSenderEntries { get; private set; }

        public int MessageSenderEntryCount
        {
            get { return MessageSenderEntries.Count; }
        }

        /// <summary>
        /// Gets or sets the identifier of the network connection the messages are sent to.
        /// </summary>
        public string SelectedConnection { get; set; }

        /// <summary>
        /// Gets or sets the number of attempts to connect.
        /// </summary>
        public int ConnectionAttempts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a response is awaited after each message.
        /// </summary>
        public bool WaitForResponse { get; set; }

        public LibraryDocument SpecificationDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
    }
}
