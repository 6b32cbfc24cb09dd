/*
 * Describes one selected column range on an Excel worksheet by column name, worksheet name, column
 * index, and start and end row index. It is stored entirely as attributes on its own element and
 * appears as the repeated column child of ImportExtraContentInfos. Reading it takes the attributes
 * from the start tag and then consumes the whole element, so the parent's read loop resumes at the
 * next sibling.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class ImportExtraContentInfosExcelColumn: IXmlSerializable
	{
		public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";
		public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
		public const string XML_ATTRIBUTE_COLUMN_INDEX = "ColumnIndex";
		public const string XML_ATTRIBUTE_START_ROW_INDEX = "StartRowIndex";
		public const string XML_ATTRIBUTE_END_ROW_INDEX = "EndRowIndex";

		public ImportExtraContentInfosExcelColumn()
		{
		}
		
		public ImportExtraContentInfosExcelColumn(string columnName, string worksheetName, int columnIndex, int startRowIndex, int endRowIndex)
		{
			this.ColumnName = columnName;
			this.WorksheetName = worksheetName;
			this.ColumnIndex = columnIndex;
			this.StartRowIndex = startRowIndex;
			this.EndRowIndex = endRowIndex;
		}
		
		/// <summary>
		/// A null source leaves every property at its default: null names and zero indices.
		/// </summary>
		public ImportExtraContentInfosExcelColumn(ImportExtraContentInfosExcelColumn copy)
		{
			if (copy != null)
			{
				this.ColumnName = copy.ColumnName;
				this.WorksheetName = copy.WorksheetName;
				this.ColumnIndex = copy.ColumnIndex;
				this.StartRowIndex = copy.StartRowIndex;
				this.EndRowIndex = copy.EndRowIndex;
			}
		}

		public string ColumnName { get; set; }
		public string WorksheetName { get; set; }
		public int ColumnIndex { get; set; }
		public int StartRowIndex { get; set; }
		public int EndRowIndex { get; set; }

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Taken before ReadStartElement because a self-closing element has no end tag to
				// read.
				bool isEmptyElement = reader.IsEmptyElement;

				this.ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];
				this.WorksheetName = reader[XML_ATTRIBUTE_WORKSHEET_NAME];
				this.ColumnIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_INDEX]);
				this.StartRowIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_START_ROW_INDEX]);
				this.EndRowIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_END_ROW_INDEX]);
				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					// This element defines no children, so any that are present are skipped to
					// leave the reader just past the end tag.
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}

					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Writes the five values as attributes only, and the enclosing element is written by the
		/// caller, for example through the parent's enumerable writer.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_NAME, this.ColumnName);
			writer.WriteAttributeString(XML_ATTRIBUTE_WORKSHEET_NAME, this.WorksheetName);
			writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_INDEX, this.ColumnIndex.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_START_ROW_INDEX, this.StartRowIndex.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_END_ROW_INDEX, this.EndRowIndex.ToString());
		}
	}
}
