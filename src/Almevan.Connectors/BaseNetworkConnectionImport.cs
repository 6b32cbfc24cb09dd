/*
 * Pairs a data access connection id with a uid; the two-argument constructor fills both, while the
 * parameterless one leaves both null.
 */
namespace Almevan.Connectors
{
    public class BaseNetworkConnectionImport
    {
        public BaseNetworkConnectionImport()
        {
        }

        public BaseNetworkConnectionImport(string dataAccessConnectionId, string uid)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            Uid = uid;
        }

        public string DataAccessConnectionId { get; set; }
        public string Uid { get; set; }
    }
}
