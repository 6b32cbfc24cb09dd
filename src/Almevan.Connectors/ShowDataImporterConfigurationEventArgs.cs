/*
 * Event data naming the data access connection whose data importer configuration is to be shown.
 */
namespace Almevan.Connectors
{
	using System;

	public class ShowDataImporterConfigurationEventArgs :
		EventArgs
	{
		public ShowDataImporterConfigurationEventArgs()
		{
		}

		public ShowDataImporterConfigurationEventArgs(BaseDataAccessConnection dataAccessConnection)
		{
			this.DataAccessConnection = dataAccessConnection;
		}

		public BaseDataAccessConnection DataAccessConnection { get; set; }
	}
}
