/*
 * Keeps a case-insensitive dictionary of table metadata keyed by table id. It offers lookups,
 * creation, copy-suffix numbering and cleanup over that dictionary, plus XML reading and writing.
 * When a package is attached, the custom template id and type and the custom control types come
 * from the package. The setter for the template id also writes back to it. Otherwise the values
 * are stored locally or built from enums and resources.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Table
{
	public class TableLibrary : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID = "CustomTemplateId";
		public const string XML_ELEMENT_TABLE_METADATA = "TableMetadata";
		/// <summary>
		/// Created on first access by the TableEntries getter with InvariantCultureIgnoreCase, so
		/// "Prices" and "prices" are the same key.
		/// </summary>
		private Dictionary<string, TableMetadata> _tableEntries;
		private string _customTemplateId;


		public TableLibrary()
		{
		}

		/// <summary>
		/// Package is assigned before CustomTemplateId, so the setter also writes the id to that
		/// package. Each entry is copied with the TableMetadata copy constructor into this
		/// instance's own lazily created dictionary.
		/// </summary>
		public TableLibrary(TableLibrary copy)
		{
			if (copy != null)
			{
				Package = copy.Package;
				IsStandAlone = copy.IsStandAlone;
				CustomTemplateId = copy.CustomTemplateId;
				if (copy.TableEntries != null)
				{
					foreach (KeyValuePair<string, TableMetadata> entry in copy.TableEntries)
					{
						TableEntries[entry.Key] = new TableMetadata(entry.Value);
					}
				}
			}
		}

		public IPackage Package { get; set; }

		public bool IsStandAlone { get; set; }

		/// <summary>
		/// Without a package, one Grid-type entry is built for each TableCustomControlType value.
		/// Its display name comes from the resource key "namTableCustomControlType_" plus the enum
		/// name.
		/// </summary>
		public List<PossibleCustomControlType> AllCustomControlTypes
		{
			get
			{
				List<PossibleCustomControlType> possibleTypes;

				if (Package != null)
				{
					possibleTypes = Package.AllCustomControlTypes;
				}
				else
				{
					possibleTypes = new List<PossibleCustomControlType>();

					foreach (TableCustomControlType type in Enum.GetValues(typeof(TableCustomControlType)))
					{
						string name = ResourceUtil.GetResource(Resource.ResourceManager, "namTableCustomControlType_" + type.ToString());

						PossibleCustomControlType possibleType = new PossibleCustomControlType(type.ToString(), name, CustomControlType.Grid)
						{
							ExistingControl = GetExistingControl(type)
						};

						possibleTypes.Add(possibleType);
					}
				}

				return possibleTypes;
			}
		}

		/// <summary>
		/// Only TableCustomControls gets a control: a grid with Description, Value and Comment text
		/// columns at indexes 0 to 2. Every other value returns null.
		/// </summary>
		public static CustomControl GetExistingControl(TableCustomControlType type)
		{
			if (type == TableCustomControlType.TableCustomControls)
			{
				List<CustomColumn> columns = new List<CustomColumn>();
				columns.Add(new CustomColumn(0, "Description", "LABEL", CustomColumnType.Text, true, true));
				columns.Add(new CustomColumn(1, "Value", "VALUE", CustomColumnType.Text, true, true));
				columns.Add(new CustomColumn(2, "Comment", "COMMENT", CustomColumnType.Text, true, true));

				CustomControl control = new CustomControl(string.Empty, CustomControlType.Grid);
				control.Controls.Add(new CustomControlGrid(string.Empty, columns));

				return control;
			}
			return null;
		}

		/// <summary>
		/// The getter re-reads the package each time, so a value set while no package was attached
		/// is replaced once one is.
		/// </summary>
		public string CustomTemplateId
		{
			get
			{
				// Load the fresh custom template id if the package is available
				if (Package != null)
				{
					_customTemplateId = Package.CustomTemplateId;
				}
				return _customTemplateId;
			}
			set
			{
				_customTemplateId = value;

				// Apply the custom template id to the package if available
				if (Package != null)
				{
					Package.CustomTemplateId = _customTemplateId;
				}
			}
		}

		public CustomTemplateType CustomTemplateType
		{
			get
			{
				if (Package != null)
				{
					return Package.CustomTemplateType;
				}
				return CustomTemplateType.TableLibrary;
			}
		}

		public Dictionary<string, TableMetadata> TableEntries
		{
			get
			{
				if (_tableEntries == null)
				{
					_tableEntries = new Dictionary<string, TableMetadata>(StringComparer.InvariantCultureIgnoreCase);
				}
				return _tableEntries;
			}
			set
			{
				_tableEntries = value;
			}
		}

		public bool ContainsTableEntries
		{
			// Checks the field first so that merely asking does not create the dictionary.
			get { return _tableEntries != null && TableEntries.Count > 0; }
		}

		public bool ContainsTable(string tableId)
		{
			return GetTableMetadataById(tableId) != null;
		}

		/// <summary>
		/// Exact-id lookup only; returns the first item of the list, or null.
		/// </summary>
		public TableMetadata GetTableMetadataById(string id)
		{
			List<TableMetadata> metadatas = GetTableMetadataById(id, false);
			if (metadatas != null && metadatas.Count > 0)
			{
				return metadatas[0];
			}
			return null;
		}

		/// <summary>
		/// With considerSimilar, the greedy pattern strips everything from the first "(" to the
		/// last ")": "Prices(2)" becomes "Prices". Keys matching "^Prices\(.*\)$", such as
		/// "Prices(3)", are then added after the exact match. An empty or null id yields an empty
		/// list, not null.
		/// </summary>
		public List<TableMetadata> GetTableMetadataById(string id, bool considerSimilar)
		{
			List<TableMetadata> metadataList = new List<TableMetadata>();
			if (!string.IsNullOrEmpty(id))
			{
				string baseTableId = id;

				if (considerSimilar)
				{
					// Remove the version in the table id
					baseTableId = Regex.Replace(baseTableId, @"\(.*\)", string.Empty);
				}

				// The exact lookup uses the full id, not the stripped one, and is case-insensitive
				// through the dictionary comparer.
				if (TableEntries.ContainsKey(id))
				{
					metadataList.Add(TableEntries[id]);
				}

				if (considerSimilar)
				{
					metadataList.AddRange(TableEntries.Where(t => Regex.Match(t.Key, "^" + baseTableId + @"\(.*\)$", RegexOptions.CultureInvariant).Success).Select(t => t.Value));
				}
			}

			return metadataList;
		}

		/// <summary>
		/// Returns null for an empty or unknown id; a found entry can still return a null Table.
		/// </summary>
		public Table GetTableById(string id)
		{
			if (!string.IsNullOrEmpty(id) && TableEntries.ContainsKey(id))
			{
				return TableEntries[id].Table;
			}
			return null;
		}

		/// <summary>
		/// Returns the new metadata only when it was just added. An empty id or an existing table
		/// returns null, so a null result does not mean failure.
		/// </summary>
		public TableMetadata CreateTableIfMissing(string tableId)
		{
			TableMetadata metadata = null;
			if (!string.IsNullOrEmpty(tableId) && !ContainsTable(tableId))
			{
				// We create the table if it is missing
				metadata = new TableMetadata
				{
					Id = tableId,
					Name = tableId,
					Type = TableType.User,
					Table = new Table
					{
						Id = tableId,
						Name = tableId,
						Type = TableType.User,
						Entries = new List<TableEntry>()
					}
				};

				TableEntries.Add(tableId, metadata);
			}

			return metadata;
		}

		/// <summary>
		/// Counts up from 2 until "id(n)" is free. With "T(2)" and "T(3)" present it returns 4; it
		/// never checks the bare id.
		/// </summary>
		public int GetCopyTableSuffix(string tableId)
		{
			// Create a "unique" table
			int copySuffix = 2;

			while (ContainsTable(string.Format("{0}({1})", tableId, copySuffix)))
			{
				copySuffix++;
			}

			return copySuffix;
		}

		/// <summary>
		/// Lists ids whose Table is present and has no entries, or has at least one entry with an
		/// empty Value. Metadata with a null Table is not listed.
		/// </summary>
		public List<string> GetEmptyTableIdList()
		{
			List<string> emptyTableIds = new List<string>();
			
			if (TableEntries != null && TableEntries.Count > 0)
			{
				emptyTableIds = TableEntries.Where(t => t.Value.Table != null && (t.Value.Table.Entries == null || t.Value.Table.Entries.Count == 0 || t.Value.Table.Entries.Where(e => string.IsNullOrEmpty(e.Value)).Count() > 0)).Select(t => t.Key).ToList();
			}

			return emptyTableIds;
		}

		/// <summary>
		/// Removes custom property values whose keys are not column names of the template's table
		/// grid control. Nothing happens if the template has no such control.
		/// </summary>
		public void RemoveNotUsedCustomControlValues(CustomTemplate template)
		{
			if (template.CustomControls.ContainsKey(TableCustomControlType.TableCustomControls.ToString()) && TableEntries != null)
			{
				List<string> columnNames = template.CustomControls[TableCustomControlType.TableCustomControls.ToString()].GetCustomColumn(string.Empty).Select(p => p.Name).ToList();

				foreach (KeyValuePair<string, TableMetadata> tableMetadata in TableEntries)
				{
					if (tableMetadata.Value.Table != null && tableMetadata.Value.Table.Entries != null)
					{
						foreach (TableEntry tableEntry in tableMetadata.Value.Table.Entries)
						{
							// The keys are copied first because removing from a dictionary while
							// enumerating it throws.
							foreach (string key in new List<string>(tableEntry.CustomPropertyValues.Keys))
							{
								if (!columnNames.Contains(key))
								{
									tableEntry.CustomPropertyValues.Remove(key);
								}
							}
						}
					}
				}
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Adds entries to the existing dictionary without clearing it. Elements without an id, or
		/// with an id already present, are dropped, so the first occurrence wins. Unknown child
		/// elements are skipped.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Captured before ReadStartElement moves the reader. An empty element has no end
				// tag, so ReadEndElement must be skipped for it.
				bool isEmptyElement = reader.IsEmptyElement;

				// Attributes can only be read while the reader is on the start element. Assigning
				// here also pushes the id to an attached package.
				CustomTemplateId = reader[XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID];

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_TABLE_METADATA)
						{
							TableMetadata metadata = new TableMetadata();
							metadata.ReadXml(reader);

							if (!string.IsNullOrEmpty(metadata.Id) && !TableEntries.ContainsKey(metadata.Id))
							{
								TableEntries[metadata.Id] = metadata;
							}
						}
						else
						{
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// The attribute must be written before any child element and is left out when empty. Each
		/// entry is wrapped in a TableMetadata element, which ReadXml expects.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(CustomTemplateId))
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_CUSTOM_TEMPLATE_ID, CustomTemplateId);
			}

			foreach (KeyValuePair<string, TableMetadata> entry in TableEntries)
			{
				writer.WriteStartElement(XML_ELEMENT_TABLE_METADATA);
				entry.Value.WriteXml(writer);
				writer.WriteEndElement();
			}
		}
	}
}
