/*
 * Converts table libraries between the Base* model and the TableLibrary model, in both directions.
 * Each conversion builds new library, metadata, table and entry objects, and maps the type enums
 * with switch statements. The two type mappings are not exact inverses. For example, an ICD table
 * becomes External, and External converts back as EXTERNAL_URL, so ICD does not survive a round
 * trip.
 */
using Almevan.Shared.Table;
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Table library utility class.
	/// </summary>
	public class TableLibraryUtil
	{
		#region [Conversion API]

		/// <summary>
		/// Converts a <see cref="TableLibrary"/> from a <see cref="BaseTableLibrary"/>.
		/// </summary>
		public static TableLibrary ConvertBaseTableLibrary(BaseTableLibrary baseTableLibrary)
		{
			// A null library gives null, and a library with no entries gives an empty one.
			if (baseTableLibrary != null)
			{
				TableLibrary tableLibrary = new TableLibrary();

				// The dictionary key, not any Id held inside the value, becomes the new metadata
				// Id. This keeps the output keys equal to the input keys.
				foreach (KeyValuePair<String, BaseTableMetadata> tableEntry in baseTableLibrary.TableEntries)
				{
					TableMetadata tableMetadata = new TableMetadata()
					{
						Id = tableEntry.Key,
						Name = tableEntry.Value.Name,
						Type = ConvertBaseTableType(tableEntry.Value.Type),
						Table =  ConvertBaseTable(tableEntry.Value.Table)
					};

					tableLibrary.TableEntries.Add(tableMetadata.Id, tableMetadata);
				}

				return tableLibrary;
			}

			return null;
		}

		/// <summary>
		/// Return a <see cref="TableType"/> from an <see cref="BaseTableType"/>.
		/// </summary>
		public static TableType ConvertBaseTableType(BaseTableType baseTableType)
		{
			// Several source values share one target. ICD and EXTERNAL_URL both map to External,
			// and any value not listed falls back to User.
			switch (baseTableType)
			{
				case BaseTableType.HL7:
					return TableType.HL7;
				case BaseTableType.ICD:
					return TableType.External;
				case BaseTableType.USER:
					return TableType.User;
				case BaseTableType.EXTERNAL_URL:
					return TableType.External;

				default:
					return TableType.User;
			}
		}

		/// <summary>
		/// Converts a <see cref="Table"/> from a <see cref="BaseTable"/>.
		/// </summary>
		private static Table ConvertBaseTable(BaseTable baseTable)
		{
			// Nested tables are converted separately, so metadata whose Table is null keeps a null
			// Table.
			if(baseTable != null)
			{
				Table table = new Table();

				table.Id = baseTable.Id;
				table.Name = baseTable.Name;
				table.Type = ConvertBaseTableType(baseTable.Type);
				table.CountStructure = baseTable.CountStructure;
				// A null entry list is not assigned at all, while an empty list gives a new empty
				// list. Entry fields are set one by one on new TableEntry objects.
				if (baseTable.Entries != null)
				{
					table.Entries = new List<TableEntry>();
					foreach (BaseTableEntry baseTableEntry in baseTable.Entries)
					{
						table.Entries.Add(new TableEntry()
						{
							Value = baseTableEntry.Value,
							Description = baseTableEntry.Description,
							Comment = baseTableEntry.Comment,
							Count = baseTableEntry.Count,
							CustomPropertyValues = baseTableEntry.CustomPropertyValues
						});
					}
				}

				return table;
			}

			return null;
		}

		/// <summary>
		/// Converts a <see cref="BaseTableLibrary"/> from a <see cref="TableLibrary"/>.
		/// </summary>
		public static BaseTableLibrary ConvertTableLibrary(TableLibrary tableLibrary)
		{
			// Reverse of ConvertBaseTableLibrary: null gives null, and the dictionary keys become
			// the metadata Ids.
			if (tableLibrary != null)
			{
				BaseTableLibrary baseTableLibrary = new BaseTableLibrary();

				foreach (KeyValuePair<String, TableMetadata> tableEntry in tableLibrary.TableEntries)
				{
					BaseTableMetadata baseTableMetadata = new BaseTableMetadata()
					{
						Id = tableEntry.Key,
						Name = tableEntry.Value.Name,
						Type = ConvertTableType(tableEntry.Value.Type),
						Table = ConvertTable(tableEntry.Value.Table)
					};

					baseTableLibrary.TableEntries.Add(baseTableMetadata.Id, baseTableMetadata);
				}

				return baseTableLibrary;
			}

			return null;
		}

		/// <summary>
		/// Return a <see cref="BaseTableType"/> from a <see cref="TableType"/>.
		/// </summary>
		public static BaseTableType ConvertTableType(TableType tableType)
		{
			// External always maps to EXTERNAL_URL and never to ICD, and unlisted values fall back
			// to USER.
			switch (tableType)
			{
				case TableType.HL7:
					return BaseTableType.HL7;
				case TableType.User:
					return BaseTableType.USER;
				case TableType.External:
					return BaseTableType.EXTERNAL_URL;

				default:
					return BaseTableType.USER;
			}
		}

		/// <summary>
		/// Converts a <see cref="BaseTable"/> from a <see cref="Table"/>.
		/// </summary>
		private static BaseTable ConvertTable(Table table)
		{
			if (table != null)
			{
				BaseTable baseTable = new BaseTable();

				baseTable.Id = table.Id;
				baseTable.Name = table.Name;
				baseTable.Type = ConvertTableType(table.Type);
				baseTable.CountStructure = table.CountStructure;
				// As in ConvertBaseTable, a null entry list stays unassigned, and each entry is
				// rebuilt field by field as a new BaseTableEntry.
				if (table.Entries != null)
				{
					baseTable.Entries = new List<BaseTableEntry>();
					foreach (TableEntry baseTableEntry in table.Entries)
					{
						baseTable.Entries.Add(new BaseTableEntry()
						{
							Value = baseTableEntry.Value,
							Description = baseTableEntry.Description,
							Comment = baseTableEntry.Comment,
							Count = baseTableEntry.Count,
							CustomPropertyValues = baseTableEntry.CustomPropertyValues
						});
					}
				}

				return baseTable;
			}

			return null;
		}

		#endregion
	}
}
