using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments carrying the log selection of the search-and-filter panels.
    /// </summary>
    public class LogFilterSelectionEventArgs : EventArgs
    {
        public LogFilterSelectionEventArgs(LogFilterSelectionModel logFilterSelection)
        {
            LogFilterSelection = logFilterSelection;
        }

        public LogFilterSelectionModel LogFilterSelection { get; private set; }
    }
}
