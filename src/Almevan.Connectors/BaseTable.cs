namespace Almevan.Connectors
{
	using System.Collections.Generic;

	public class BaseTable
	{
		public BaseTableType Type { get; set; }

		public string Id { get; set; }

		public string Name { get; set; }

		public string CountStructure { get; set; }

		/// <summary>
		/// Gets or sets table's entries.
		/// </summary>
		public List<BaseTableEntry> Entries { get; set; }
	}
}
