using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments: HL7MessagePlayerEventArgs.
    /// </summary>
    public class HL7MessagePlayerEventArgs : EventArgs
    {
    }
}
