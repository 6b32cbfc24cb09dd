/*
 * Result of getting data access connection arguments, holding a data access connection supplied by
 * the constructor or the setter.
 */
namespace Almevan.Connectors
{
	public class GetDataAccessConnectionArgumentsResult
	{
		public GetDataAccessConnectionArgumentsResult()
		{
		}

		public GetDataAccessConnectionArgumentsResult(BaseDataAccessConnection dataAccessConnection)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
