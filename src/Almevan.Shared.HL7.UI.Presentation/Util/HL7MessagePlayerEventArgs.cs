using System;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments carrying the message player model.
    /// </summary>
    public class HL7MessagePlayerEventArgs : EventArgs
    {
        public HL7MessagePlayerEventArgs(HL7MessagePlayerModel messagePlayer)
        {
            HL7MessagePlayer = messagePlayer;
        }

        public HL7MessagePlayerModel HL7MessagePlayer { get; private set; }
    }
}
