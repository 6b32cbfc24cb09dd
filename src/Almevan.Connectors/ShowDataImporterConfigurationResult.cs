/*
 * Result type for showing a data importer configuration; it carries no data.
 */
namespace Almevan.Connectors
{
	public class ShowDataImporterConfigurationResult
	{
		public ShowDataImporterConfigurationResult()
		{
		}
	}
}
