/*
 * Reads an Excel file through IExcelUtil and builds one local table per worksheet. The id and name
 * of each table come from the worksheet name, and its entries come from the configured columns.
 * Columns named "Label", "Value" and "Comment" fill the fixed entry fields, and any other column
 * becomes a custom property. Each table keeps its own copy of the configurations, stamped with its
 * worksheet name, as import info.
 */
using Almevan.Shared.Entity;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Service
{
	public class ExtractTablesFromFileService : IExtractTablesFromFileService
	{
		private readonly IExcelUtil _excelUtil;

		public ExtractTablesFromFileService(IExcelUtil excelUtil = null)
		{
			_excelUtil = excelUtil ?? new ExcelUtilAdapter();
		}

		public IEnumerable<TableMetadata> ExtractTablesMetadataFromFile(OpenSaveEntry sourceFile, List<ImportTableInfosExcelColumn> importConfigurations)
		{
			List<TableMetadata> tables = new List<TableMetadata>();

			ExcelFileValues file = _excelUtil.GetExcelFile(sourceFile);
			foreach (ExcelWorksheet worksheet in file.Worksheets)
			{
				TableMetadata table = CreateTableMetadataFromWorksheet(worksheet, importConfigurations);
				// A new ImportTableInfosExcelColumn is built for each configuration, so setting
				// WorksheetName does not touch the caller's shared list.
				table.ImportTableInfos = new ImportTableInfos(sourceFile,
					importConfigurations
						.Select(x => new ImportTableInfosExcelColumn(x)
						{
							WorksheetName = worksheet.Name
						})
						.ToList());
				tables.Add(table);
			}

			return tables;
		}

		public TableMetadata CreateTableMetadataFromWorksheet(ExcelWorksheet worksheet, List<ImportTableInfosExcelColumn> importConfigurations)
		{
			string id = GetTableIdFromWorksheet(worksheet);
			string name = GetTableNameFromWorksheet(worksheet);

			return new TableMetadata
			{
				Id = id,
				Name = name,
				Type = TableType.Local,
				Table = new Table.Table
				{
					Id = id,
					Name = name,
					Type = TableType.Local,
					Entries = CreateTableEntriesFromWorksheet(worksheet, importConfigurations)
				}
			};
		}

		private string GetTableIdFromWorksheet(ExcelWorksheet worksheet)
		{
			// A worksheet named "T01 - Rates" gives id "T01" and name "Rates". "A-B-C" gives "A"
			// and "B". A name without '-' becomes the whole id and leaves the name empty.
			string[] worksheetNameTokens = worksheet.Name.Split('-');
			if (worksheetNameTokens.Length == 0)
			{
				return string.Empty;
			}

			return worksheetNameTokens[0].Trim();
		}

		private string GetTableNameFromWorksheet(ExcelWorksheet worksheet)
		{
			string[] worksheetNameTokens = worksheet.Name.Split('-');
			if (worksheetNameTokens.Length <= 1)
			{
				return string.Empty;
			}

			return worksheetNameTokens[1].Trim();
		}

		private List<TableEntry> CreateTableEntriesFromWorksheet(ExcelWorksheet worksheet, List<ImportTableInfosExcelColumn> importInfoConfigurations)
		{
			List<TableEntry> entries = new List<TableEntry>();

			// Every column outside the three fixed fields is treated as a custom property.
			List<ImportTableInfosExcelColumn> customPropertyConfigurations = importInfoConfigurations
				.Where(x => x.ColumnName != "Label" &&
							x.ColumnName != "Value" &&
							x.ColumnName != "Comment")
				.ToList();

			Dictionary<string, List<string>> valuesByColumns = GetValuesByColumnFromWorksheet(worksheet, importInfoConfigurations);
			// The longest column sets the row count, and shorter columns yield null past their end
			// through ElementAtOrDefault. An empty configuration list makes Max throw.
			int countRows = valuesByColumns.Max(x => x.Value.Count);

			for (int i = 0; i < countRows; i++)
			{
				TableEntry entry = new TableEntry()
				{
					Description = valuesByColumns.GetValueOrDefault("Label")?.ElementAtOrDefault(i),
					Value = valuesByColumns.GetValueOrDefault("Value")?.ElementAtOrDefault(i),
					Comment = valuesByColumns.GetValueOrDefault("Comment")?.ElementAtOrDefault(i)
				};

				foreach (ImportTableInfosExcelColumn column in customPropertyConfigurations)
				{
					string customPropertyValue = valuesByColumns.GetValueOrDefault(column.ColumnName)?.ElementAtOrDefault(i);

					// Empty cells and missing cells are left out of CustomPropertyValues.
					if (!string.IsNullOrEmpty(customPropertyValue))
					{
						entry.CustomPropertyValues.Add(column.ColumnName, customPropertyValue);
					}
				}

				entries.Add(entry);
			}

			return entries;
		}

		private static Dictionary<string, List<string>> GetValuesByColumnFromWorksheet(ExcelWorksheet worksheet, List<ImportTableInfosExcelColumn> importInfoConfigurations)
		{
			// Every column is read from the first configuration's StartRowIndex, and the start
			// rows of the other configurations are ignored. ToDictionary below throws on duplicate
			// column names.
			int startRowIndex = importInfoConfigurations.First().StartRowIndex;

			return importInfoConfigurations
				.ToDictionary(x => x.ColumnName, x => worksheet.GetValues(x.ColumnIndex, startRowIndex, 0));
		}
	}
}
