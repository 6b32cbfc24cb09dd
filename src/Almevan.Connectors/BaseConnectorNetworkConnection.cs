/*
 * Holds a named network endpoint (its IP, port and timeout), plus an optional link to import
 * information.
 */
namespace Almevan.Connectors
{
    public class BaseConnectorNetworkConnection
    {
        public string Name { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public double Timeout { get; set; }
        public BaseNetworkConnectionImport ImportInformation { get; set; }

        public BaseConnectorNetworkConnection()
        {
        }
    }
}
