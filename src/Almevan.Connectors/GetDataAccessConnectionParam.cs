/*
 * Parameters for getting a data access connection: the calling form, passed to BaseParam, and a
 * data access connection.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class GetDataAccessConnectionParam : BaseParam
	{
		public GetDataAccessConnectionParam()
		{
		}

		public GetDataAccessConnectionParam(Form callerForm, BaseDataAccessConnection dataAccessConnection) : base(callerForm)
		{
			DataAccessConnection = dataAccessConnection;
		}
        
		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
