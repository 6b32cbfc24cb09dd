/*
 * Result wrapping a data access connection, set through the constructor or the property setter.
 */
namespace Almevan.Connectors
{
	public class GetDataAccessConnectionResult
	{
		public GetDataAccessConnectionResult()
		{
		}

		public GetDataAccessConnectionResult(BaseDataAccessConnection dataAccessConnection)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
