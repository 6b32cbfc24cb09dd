/*
 * Search hit for a table. The name serves as both the identifier and the first attribute, and the
 * display name of the table type is the second attribute.
 */
using System;
using Almevan.Shared.Resources;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class SearchTableResultEntry : SearchResultEntry
	{
		public SearchTableResultEntry(string name, TableType type, ISearchResultIconProvider searchResultIconProvider)
		{
			UniqueId = name;
			Name = name;
			Type = type;
			SearchResultIconProvider = searchResultIconProvider;
			Attribute1 = name;
			Attribute2 = TableTypeUtil.GetDisplayName(type);
		}

		public string Name { get; private set; }
		public TableType Type { get; private set; }
	}
}
