using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a message flow selected by the user.
    /// </summary>
    public class MessageFlowSelectionEventArgs : EventArgs
    {
        public MessageFlowSelectionEventArgs(MessageFlow messageFlow)
        {
            MessageFlow = messageFlow;
        }

        public MessageFlow MessageFlow { get; private set; }
    }
}
