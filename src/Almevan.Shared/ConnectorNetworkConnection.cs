/*
 * Holds a named network endpoint (IP, port, timeout) plus an optional import record it can be
 * linked to by Uid.
 */
namespace Almevan.Shared
{
    public class ConnectorNetworkConnection
    {
        public const string IP_DEFAULT_VALUE = "127.0.0.1";
        public const int PORT_DEFAULT_VALUE = 6668;
        public const double TIMEOUT_DEFAULT_VALUE = 30;

        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public double Timeout { get; set; }
        public NetworkConnectionImport ImportInformation { get; set; }

        public string ImportInformationUid
        {
            // Yields an empty string, not null, when no import record is attached.
            get { return ImportInformation == null ? string.Empty : ImportInformation.Uid; }
        }
    }
}
