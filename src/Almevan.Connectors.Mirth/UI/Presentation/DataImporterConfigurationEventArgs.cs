/*
 * Event data carrying one DataImporterConfigurationModel, which is null when built with the
 * parameterless constructor.
 */
using System;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class DataImporterConfigurationEventArgs : EventArgs
	{
		public DataImporterConfigurationEventArgs()
		{
		}

		public DataImporterConfigurationEventArgs( DataImporterConfigurationModel dataImporterConfiguration )
		{
			DataImporterConfiguration = dataImporterConfiguration;
		}

		public DataImporterConfigurationModel DataImporterConfiguration { get; set; }
	}
}
