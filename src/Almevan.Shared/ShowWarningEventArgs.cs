/*
 * Event data carrying a single WarningMessage, left null by the parameterless constructor until
 * assigned.
 */
using System;

namespace Almevan.Shared {

    public class ShowWarningEventArgs : EventArgs {

        public ShowWarningEventArgs() {
        }

        public ShowWarningEventArgs(WarningMessage warningMessage) {
            WarningMessage = warningMessage;
        }

        public WarningMessage WarningMessage { get; set; }
    }
}
