/*
 * Event data carrying a LogDataOrderModel to handlers of log data ordering events.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogDataOrderEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LogDataOrderEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public LogDataOrderEventArgs(LogDataOrderModel logDataOrder)
        {
            LogDataOrder = logDataOrder;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, until a caller assigns it.
        /// </summary>
        public LogDataOrderModel LogDataOrder { get; set; }
    }
}
