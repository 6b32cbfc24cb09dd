using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments carrying the options of the HL7 message player.
    /// </summary>
    public class HL7MessagePlayerOptionEventArgs : EventArgs
    {
        public HL7MessagePlayerOptionEventArgs(HL7MessagePlayerOptionModel model)
        {
            HL7messagePlayerOptionModel = model;
        }

        public HL7MessagePlayerOptionModel HL7messagePlayerOptionModel { get; private set; }
    }
}
