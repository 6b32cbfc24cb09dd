using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments of a wait icon to show, with its kind or its message.
    /// </summary>
    public class ShowWaitIconEventArgs : EventArgs
    {
        public ShowWaitIconEventArgs(ShowWaitIconType waitIconType)
        {
            WaitIconType = waitIconType;
        }

        public ShowWaitIconEventArgs(string message)
        {
            Message = message;
        }

        public ShowWaitIconType WaitIconType { get; private set; }

        public string Message { get; private set; }
    }
}
