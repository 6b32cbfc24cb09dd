using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of an action on a kind of compared messages (show next, show previous, hide).
    /// </summary>
    public class MessageComparedTypeActionEventArgs : EventArgs
    {
        public MessageComparedTypeActionEventArgs(MessageComparedType messageComparedType, MessageComparedTypeAction action)
        {
            MessageComparedType = messageComparedType;
            Action = action;
        }

        public MessageComparedType MessageComparedType { get; private set; }

        public MessageComparedTypeAction Action { get; private set; }
    }
}
