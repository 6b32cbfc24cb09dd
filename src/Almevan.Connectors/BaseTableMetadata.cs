/*
 * Identifies a table by id, name and type, alongside the table object itself.
 */
namespace Almevan.Connectors
{
	public class BaseTableMetadata
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public BaseTableType Type { get; set; }

		public BaseTable Table { get; set; }
	}
}
