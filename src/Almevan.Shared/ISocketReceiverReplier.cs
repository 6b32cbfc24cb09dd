/*
 * Contract for a receiver that reads the next block of data from a stream and sends a reply, with
 * a settable encoding. Enums follow for connection states and receive error kinds.
 */
using System.Text;
using System.IO;

namespace Almevan.Shared
{
    public interface ISocketReceiverReplier
    {
        Encoding Encoding { get; set; }

        string GetNextBlockData(Stream stream);

        string SendReply(string receivedMessage, Stream stream);
    }

    public enum SocketReceiverConnectionStatus
    {
        Connected,
        Disconnected,
        Open
    }

    public enum SocketReceiverErrorType
    {
        Timeout,
        Cancel,
        Exception,
        ReceiveOperationCanceled,
        SocketReceiverPortAlreadyUsed,
        SocketReceiverStopped,
        SocketReceiverTimeout
    }
}
