/*
 * Parameters for getting a data access connection's arguments: the calling form, passed to
 * BaseParam, and the connection itself.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class GetDataAccessConnectionArgumentsParam : BaseParam
	{
		public GetDataAccessConnectionArgumentsParam()
		{
		}

		public GetDataAccessConnectionArgumentsParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : base(callerForm)
		{
			DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
