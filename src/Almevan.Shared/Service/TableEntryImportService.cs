/*
 * Turns tab-separated text into TableEntry objects, one per non-empty line, mapping columns to
 * fields by the indexes in the import configuration.
 */
using Almevan.Shared.Entity;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Service
{
	public class TableEntryImportService
	{

		public IEnumerable<TableEntry> CreateTableEntriesFromText(string text, TableEntryImportConfiguration configuration)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new List<TableEntry>();
			}

			// Blank lines are dropped before SkipFirstLine applies, so a leading blank line is
			// never taken as the header.
			string[] lines = text.Split(new[] { "\r\n", "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

			if (configuration.SkipFirstLine)
			{
				lines = lines.Skip(1).ToArray();
			}

			return lines
				.Select(line => CreateTableEntryFromText(line, configuration))
				.ToList();
		}

		public TableEntry CreateTableEntryFromText(string text, TableEntryImportConfiguration configuration)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}

			// An index past the last field yields null through ElementAtOrDefault; for example,
			// "a\tb" with a Comment index of 2 gives a null Comment.
			string[] attributes = text.Split('\t');

			return new TableEntry()
			{
				Description = attributes.ElementAtOrDefault(configuration.AttributeIndexes.Description),
				Value = attributes.ElementAtOrDefault(configuration.AttributeIndexes.Value),
				Comment = attributes.ElementAtOrDefault(configuration.AttributeIndexes.Comment),
				CustomPropertyValues = CreateCustomPropertyDictionary(attributes, configuration.AttributeIndexes.CustomProperties)
			};
		}

		private static Dictionary<string, string> CreateCustomPropertyDictionary(string[] attributes, Dictionary<string, int> customPropertiesIndexes)
		{
			// Returns null rather than an empty dictionary when no custom property indexes are
			// configured; each configured key maps to its column's text, or null if that column is
			// absent.
			if (!CollectionUtil.IsNullOrEmpty(customPropertiesIndexes))
			{
				return customPropertiesIndexes.ToDictionary(kvp => kvp.Key, kvp => attributes.ElementAtOrDefault(kvp.Value));
			}

			return null;
		}
	}
}
