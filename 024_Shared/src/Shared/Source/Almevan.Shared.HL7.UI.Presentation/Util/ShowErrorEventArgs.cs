using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation.Util
{
    /// <summary>
    /// Event arguments: ShowErrorEventArgs.
    /// </summary>
    public class ShowErrorEventArgs : EventArgs
    {
    }
}
