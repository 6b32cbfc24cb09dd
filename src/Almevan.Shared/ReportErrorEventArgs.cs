/*
 * Event data carrying a single ReportErrorEntry, left null by the parameterless constructor until
 * assigned.
 */
using System;

namespace Almevan.Shared {

    public class ReportErrorEventArgs : EventArgs {

        public ReportErrorEventArgs() {
        }

        public ReportErrorEventArgs(ReportErrorEntry reportErrorEntry) {
            ReportErrorEntry = reportErrorEntry;
        }

        public ReportErrorEntry ReportErrorEntry { get; set; }
    }
}
