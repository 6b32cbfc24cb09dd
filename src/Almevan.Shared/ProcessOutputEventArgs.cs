/*
 * Event data holding one string of output in Data, null unless given to the constructor or
 * assigned.
 */
using System;

namespace Almevan.Shared {

    public class ProcessOutputEventArgs : EventArgs {

        public ProcessOutputEventArgs() {
        }

        public ProcessOutputEventArgs(string data) {
            Data = data;
        }

        public string Data { get; set; }
    }
}
