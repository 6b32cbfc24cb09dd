/*
 * Event data for a socket exchange: the sending endpoint, the message received, a returned
 * message, and a callback typed only as object, so whoever reads it must cast it to the expected
 * type.
 */
using System;
using System.Net;

namespace Almevan.Shared {

    public class SocketReceiverEventArgs : EventArgs {

        public SocketReceiverEventArgs() {
        }

        public SocketReceiverEventArgs(EndPoint sender, string receivedMessage, string returnedMessage, object callback) {
            Sender = sender;
            ReceivedMessage = receivedMessage;
            ReturnedMessage = returnedMessage;
            Callback = callback;
        }

        public EndPoint Sender { get; set; }
        public string ReceivedMessage { get; set; }
        public string ReturnedMessage { get; set; }
        public object Callback { get; set; }
    }
}
