/*
 * Event data carrying a LogDataFilterModel to handlers of log data filter events.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogDataFilterEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LogDataFilterEventArgs() : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogDataFilterEventArgs(LogDataFilterModel logDataFilter)
        {
            LogDataFilter = logDataFilter;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, until a caller assigns it.
        /// </summary>
        public Almevan.Shared.HL7.UI.Presentation.LogDataFilterModel LogDataFilter { get; set; }
    }
}
