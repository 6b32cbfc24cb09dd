/*
 * Holds one table row as a list of CxDataEntry cells, filled either from a System.Data DataRow or
 * from XML, and lets callers find a cell by column name or index. It also exposes the cells as
 * string key/value pairs for ICustomColumnEntryModel, adding a cell when a new key is set. The
 * Table link supplies the column mapping and the column list used to resolve names and indexes.
 * Serialization writes a RowIndex attribute followed by one Entry element per cell.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class CxDataRow : IXmlSerializable, ICustomColumnEntryModel
	{
		public const string XML_ATTRIBUTE_ROW_INDEX = "RowIndex";

		public const string XML_ELEMENT_ENTRY = "Entry";

		/// <summary>
		/// Stays null until the Entries getter first runs; ContainsEntry reads this field directly
		/// so that checking for cells does not create an empty list.
		/// </summary>
		private List<CxDataEntry> _entries = null;

		public CxDataRow()
		{
		}

		public CxDataRow(CxDataTable table, DataRow row, int rowIndex)
		{
			this.Table = table;
			this.RowIndex = rowIndex;
			if (row != null && row.ItemArray != null)
			{
				// One entry per ItemArray slot, with the slot position as the column index; a null
				// item is stored as an empty string.
				for (int columnIndex = 0; columnIndex < row.ItemArray.Length; columnIndex++)
				{
					string value = row.ItemArray[columnIndex] != null ? row.ItemArray[columnIndex].ToString() : string.Empty;
					this.Entries.Add(new CxDataEntry(this, value, true, columnIndex));
				}
			}
		}

		public int RowIndex { get; set; }
		public CxDataTable Table { get; set; }

		public List<CxDataEntry> Entries
		{
			get
			{
				if (_entries == null) { _entries = new List<CxDataEntry>(); }
				return _entries;
			}
			set
			{
				_entries = value;
			}
		}

		public bool ContainsEntry
		{
			get
			{
				return (_entries != null && this.Entries.Count > 0);
			}
		}

		/// <summary>
		/// Obtient le nom de la colonne par son index à l'aide de mappage des données des colonnes définie pour les caractéristiques des colonnes.
		/// </summary>
		/// <param name="columnIndex">L'index de la colonne.</param>
		/// <returns>Le nom de la colonne sinon chaine vide.</returns>
		public string GetColumnName(int columnIndex)
		{
			// Returns an empty string when there is no table, the index is negative, or the
			// mapping has no such key, e.g. index 2 with a mapping of only 0 and 1.
			if (this.Table != null && columnIndex >= 0 && this.Table.ColumnMapping.ContainsKey(columnIndex))
			{
				return this.Table.ColumnMapping[columnIndex];
			}

			return string.Empty;
		}

		/// <summary>
		/// Obtient l'objet "CxDataEntry" par son nom de colonne (propriété <see cref="CxDataColumn.ColumnName"/>).
		/// </summary>
		/// <param name="key">Le nom de la colonne à chercher (Insensitive Case).</param>
		/// <returns>Si trouvé, l'objet trouvé sinon <code>null</code>.</returns>
		public CxDataEntry GetDataEntry(string key)
		{
			if (!this.ContainsEntry)
			{
				return null;
			}

			// Name matching ignores case, and when two entries share a name the first one in the
			// list is returned.
			return this.Entries.FirstOrDefault(entry => StringUtil.CompareIgnoreCase(entry.ColumnName, key));
		}

		/// <summary>
		/// Obtient l'objet "CxDataEntry" par l'index de la colonne (propriété <see cref="CxDataEntry.ColumnIndex"/>).
		/// </summary>
		/// <param name="columnIndex">L'index de la colonne à chercher.</param>
		/// <returns>Si trouvé, l'objet trouvé sinon <code>null</code>.</returns>
		public CxDataEntry GetDataEntry(int columnIndex)
		{
			if (!this.ContainsEntry)
			{
				return null;
			}

			// When two entries share an index, the first one in the list is returned.
			return this.Entries.FirstOrDefault(entry => entry.ColumnIndex == columnIndex);
		}

		#region ICustomColumnEntryModel implementation

		#region Properties

		public Dictionary<string, string> CustomPropertyValues
		{
			get
			{
				// A new dictionary is built on every read, so changing it does not change the
				// entries; entries with no name are skipped, and for duplicate names the first
				// value wins.
				Dictionary<string, string> customPropertyValues = new Dictionary<string, string>();
				if (this.ContainsEntry)
				{
					foreach (CxDataEntry entry in this.Entries)
					{
						string entryColumnName = entry.ColumnName;
						if (!string.IsNullOrEmpty(entryColumnName))
						{
							if (!customPropertyValues.ContainsKey(entryColumnName))
							{
								customPropertyValues.Add(entryColumnName, entry.Value);
							}
						}
					}
				}

				return customPropertyValues;
			}
		}

		#endregion

		public string GetCustomPropertyValue(string key)
		{
			if (!this.ContainsEntry)
			{
				return string.Empty;
			}

			// Unlike GetDataEntry(string), this comparison is exact and case-sensitive.
			CxDataEntry found = this.Entries.FirstOrDefault(p => p.ColumnName == key);
			return found != null ? found.Value : string.Empty;
		}

		public void SetCustomPropertyValue(string key, string value)
		{
			CxDataEntry entry = this.ContainsEntry ? this.Entries.FirstOrDefault(p => p.ColumnName == key) : null;
			if (entry == null)
			{
				// For a new key, the column index comes from the table's column with the exact
				// same name, or -1 when there is no table or no such column.
				CxDataColumn column = (this.Table != null ? this.Table.Columns.FirstOrDefault(p => p.ColumnName == key) : null);
				int columnIndex = (column != null ? column.ColumnIndex : -1);

				entry = new CxDataEntry(this, value, true, columnIndex);
				this.Entries.Add(entry);
			}
			else
			{
				entry.Value = value;
			}
		}

		#endregion

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Read before ReadStartElement, because the reader has moved past the start tag
				// afterwards.
				bool isEmptyElement = reader.IsEmptyElement;
				this.RowIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_ROW_INDEX]);
				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						// Only Entry children become cells, and each one gets this row as its
						// parent; any other element is skipped with its content.
						if (reader.LocalName == XML_ELEMENT_ENTRY)
						{
							CxDataEntry child = new CxDataEntry();
							child.ReadXml(reader);
							child.Row = this;

							this.Entries.Add(child);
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

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_ROW_INDEX, this.RowIndex.ToString());
			// A row without cells is written as only its RowIndex attribute.
			if (this.ContainsEntry) { XmlUtil.WriteXmlSerializableEnumerable<CxDataEntry>(writer, XML_ELEMENT_ENTRY, this.Entries); }
		}
	}
}
