/*
 * Event data naming the data access connection whose information is to be shown, set by the
 * constructor or the setter.
 */
namespace Almevan.Connectors
{
	using System;

	public class ShowDataAccessConnectionInformationEventArgs :
		EventArgs
	{
		public ShowDataAccessConnectionInformationEventArgs()
		{
		}

		public ShowDataAccessConnectionInformationEventArgs(BaseDataAccessConnection dataAccessConnection)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
