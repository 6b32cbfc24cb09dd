using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments carrying a log reference selection.
    /// </summary>
    public class LogReferenceSelectionEventArgs : EventArgs
    {
        public LogReferenceSelectionEventArgs(LogReferenceSelectionModel logReferenceSelection)
        {
            LogReferenceSelection = logReferenceSelection;
        }

        public LogReferenceSelectionModel LogReferenceSelection { get; private set; }
    }
}
