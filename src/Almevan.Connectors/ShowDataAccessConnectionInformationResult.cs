/*
 * Result type for showing connection information; it carries no data.
 */
namespace Almevan.Connectors
{
	public class ShowDataAccessConnectionInformationResult
	{
		public ShowDataAccessConnectionInformationResult()
		{
		}
	}
}
