/*
 * Event data carrying a LogMessageSegmentFilterModel to handlers of log message segment filter
 * events.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogMessageSegmentFilterEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LogMessageSegmentFilterEventArgs() : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogMessageSegmentFilterEventArgs(LogMessageSegmentFilterModel logMessageSegmentFilter)
        {
            LogMessageSegmentFilter = logMessageSegmentFilter;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, until a caller assigns it.
        /// </summary>
        public LogMessageSegmentFilterModel LogMessageSegmentFilter { get; set; }
    }
}
