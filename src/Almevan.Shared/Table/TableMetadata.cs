/*
 * Holds a table's descriptive data (id, name, type, chapters), optional import details and the
 * table itself, and reads and writes that data as XML attributes plus one child element. The Id
 * setter keeps the attached table's id in step and records the first non-empty id as OldId.
 * Copying and XML reading set OldId equal to the current id. Reading ImportTableInfos creates it
 * on first access, after which ContainsImportTableInfos reports true.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Table
{
	public class TableMetadata : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_CHAPTERS = "Chapters";
		public const string XML_ATTRIBUTE_ID = "Id";
		public const string XML_ATTRIBUTE_NAME = "Name";
		public const string XML_ATTRIBUTE_TYPE = "Type";
		public const string XML_ELEMENT_IMPORT_TABLE_INFOS = "ImportTableInfos";
		private string _id;
		private string _oldId;
		private ImportTableInfos _importTableInfos;

		public TableMetadata()
		{
		}

		public TableMetadata(TableMetadata copy)
		{
			if (copy != null)
			{
				_id = copy._id;
				// The copy takes the copied current id as its old id, not the source's OldId.
				_oldId = _id;

				Name = copy.Name;
				Type = copy.Type;

				if (copy.Table != null)
				{
					Table = new Table(copy.Table);
				}

				if (copy._importTableInfos != null)
				{
					ImportTableInfos = new ImportTableInfos(copy.ImportTableInfos);
				}

				if (copy.Chapters.IsNotEmpty())
				{
					Chapters = new HashSet<string>(copy.Chapters);
				}
			}
		}

		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				// Null is stored as an empty string, so the comparison below only acts on a real
				// change.
				value = (value == null) ? string.Empty : value;
				if (!value.Equals(_id))
				{
					_id = value;

					//Apply the id to the Table
					if (Table != null)
					{
						Table.Id = value;
					}

					// OldId is set only while empty, so later renames keep the first id: setting
					// "A" then "B" leaves OldId as "A".
					if (string.IsNullOrEmpty(OldId))
					{
						_oldId = Id;
					}
				}
			}
		}

		public HashSet<string> Chapters { get; set; }

		public string Name { get; set; }

		public TableType Type { get; set; }

		public Table Table { get; set; }

		public string OldId
		{
			get
			{
				return _oldId;
			}
		}

		public string LongName
		{
			get
			{
				return Id + (!string.IsNullOrEmpty(Name) ? " - " + Name : string.Empty);
			}
		}

		public ImportTableInfos ImportTableInfos
		{
			get
			{
				// Lazy load of Import table infos to avoid deserialization errors when absent
				if (_importTableInfos == null)
				{
					_importTableInfos = new ImportTableInfos();
				}

				return _importTableInfos;
			}
			set
			{
				_importTableInfos = value;
			}

		}

		public bool ContainsImportTableInfos
		{
			get { return _importTableInfos != null; }
		}

		public Table LoadOrCreateTable()
		{
			// An empty table is built from the current id, name and type only when none is
			// attached; later Id changes reach it through the Id setter.
			if (Table == null)
			{
				Table = new Table
				{
					Id = Id,
					Name = Name,
					Type = Type,
					Entries = new List<TableEntry>()
				};
			}

			return Table;
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// This must be read before ReadStartElement moves past the start tag; an empty
				// element has no end tag to consume.
				bool isEmptyElement = reader.IsEmptyElement;

				Chapters = reader[XML_ATTRIBUTE_CHAPTERS].FromCSV<HashSet<string>>();
				// Fields are set directly, bypassing the Id setter, so Table is not touched and
				// OldId matches the id read.
				_id = reader[XML_ATTRIBUTE_ID];
				_oldId = _id;
				Name = reader[XML_ATTRIBUTE_NAME];

				// Check for legacy enum values
				string type = reader[XML_ATTRIBUTE_TYPE];
				// Legacy names map to current values; any value that still fails to parse falls
				// back to Local.
				type = type == "Imported" || type == "External" ? "HL7" : type;
				type = type == "DataDictionary" ? "PreLoaded" : (type == "Combined" ? "ReverseEngineering" : type);

				Type = EnumUtil.TryParse(type, TableType.Local);

				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// Unknown child elements are skipped, and the loop stops at the end tag.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if(reader.LocalName == XML_ELEMENT_IMPORT_TABLE_INFOS)
						{
							ImportTableInfos = new ImportTableInfos();
							ImportTableInfos.ReadXml(reader);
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
			if (Chapters.IsNotEmpty())
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_CHAPTERS, Chapters.ToCSV());
			}

			writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
			writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());

			// The field check avoids the lazy getter, so writing never adds empty import details.
			if(ContainsImportTableInfos)
			{
				writer.WriteXmlSerializable(XML_ELEMENT_IMPORT_TABLE_INFOS, ImportTableInfos);
			}
		}
	}
}
