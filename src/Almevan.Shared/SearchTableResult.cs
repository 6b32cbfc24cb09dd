/*
 * Plain pair of a table name and its table type.
 */
using System;
using Almevan.Shared.Table;

namespace Almevan.Shared
{
	public class SearchTableResult
	{
		public string Name { get; set; }
		public TableType Type { get; set; }
	}
}
