namespace Almevan.Connectors
{
	using System.Collections.Generic;

	public class BaseTableLibrary
	{
		public static string VERSION = "2.3";
		Dictionary<string, BaseTableMetadata> _tableEntries;

		public string Version
		{
			get { return VERSION; }
		}

		public Dictionary<string, BaseTableMetadata> TableEntries
		{
			get
			{
				if (_tableEntries == null)
				{
					_tableEntries = new Dictionary<string, BaseTableMetadata>();
				}
				return _tableEntries;
			}
			set { _tableEntries = value; }
		}

		/// <summary>
		/// Sees if the table exists.
		/// </summary>
		/// <param name="id">The id of the table.</param>
		/// <returns>Exists or not.</returns>
		public bool ContainsTable(string id)
		{
			return TableEntries.ContainsKey(id);
		}

		/// <summary>
		/// Gets a table based on its id.
		/// </summary>
		/// <param name="id">The id of the table.</param>
		/// <returns>A table metadata.</returns>
		public BaseTableMetadata GetTableMetadataById(string id)
		{
			// Table not found, return null
			if (!TableEntries.ContainsKey(id))
			{
				return null;
			}

			return TableEntries[id];
		}
	}
}
