/*
 * Parameters for getting network connections: the calling form, passed to BaseParam, and a data
 * access connection. The parameterless constructor leaves both null.
 */
namespace Almevan.Connectors
{
    using System.Windows.Forms;

    public class GetNetworkConnectionsParam : BaseParam
    {
        public GetNetworkConnectionsParam()
        {
        }

        public GetNetworkConnectionsParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : base(callerForm)
        {
            DataAccessConnection = dataAccessConnection;
        }

        public BaseDataAccessConnection DataAccessConnection { get; set; }
    }
}
