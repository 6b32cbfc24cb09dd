/*
 * Event data pairing a network endpoint with a SocketReceiverConnectionStatus; both are settable,
 * and the parameterless constructor leaves the endpoint null.
 */
using System;
using System.Net;

namespace Almevan.Shared {

    public class SocketReceiverConnectionEventArgs : EventArgs {

        public SocketReceiverConnectionEventArgs() {
        }

        public SocketReceiverConnectionEventArgs(EndPoint endPoint, SocketReceiverConnectionStatus status) {
            EndPoint = endPoint;
            Status = status;
        }

        public EndPoint EndPoint { get; set; }
        public SocketReceiverConnectionStatus Status { get; set; }
    }
}
