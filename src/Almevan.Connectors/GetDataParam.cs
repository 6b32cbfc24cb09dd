/*
 * Parameters for getting data: the calling form, passed to BaseParam, and the data access
 * connection to use.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class GetDataParam : BaseParam
	{
		public GetDataParam()
		{
		}

		public GetDataParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : base(callerForm)
		{
			DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
