/*
 * Result type for a diagram export; it carries no data.
 */
namespace Almevan.Connectors
{
	public class DiagramExporterResult
	{
		public DiagramExporterResult()
		{
		}
	}
}
