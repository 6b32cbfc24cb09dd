/*
 * Holds the location of one spreadsheet column to import (worksheet, column index and row range)
 * and serializes it as attributes of a single XML element. ReadXml takes all values from
 * attributes and skips any child elements. WriteXml emits the five attributes and relies on the
 * caller to open and close the element.
 */
using Almevan.Shared.Util;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Table
{
	public class ImportTableInfosExcelColumn : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";
		public const string XML_ATTRIBUTE_WORKSHEET_NAME = "WorksheetName";
		public const string XML_ATTRIBUTE_COLUMN_INDEX = "ColumnIndex";
		public const string XML_ATTRIBUTE_START_ROW_INDEX = "StartRowIndex";
		public const string XML_ATTRIBUTE_END_ROW_INDEX = "EndRowIndex";

		public ImportTableInfosExcelColumn()
		{
		}

		public ImportTableInfosExcelColumn(string columnName, string worksheetName, int columnIndex, int startRowIndex, int endRowIndex)
		{
			this.ColumnName = columnName;
			this.WorksheetName = worksheetName;
			this.ColumnIndex = columnIndex;
			this.StartRowIndex = startRowIndex;
			this.EndRowIndex = endRowIndex;
		}

		/// <summary>
		/// A null source leaves every property at its default: null names and zero indexes.
		/// </summary>
		public ImportTableInfosExcelColumn(ImportTableInfosExcelColumn copy)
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

		public XmlSchema GetSchema() => null;

		public void ReadXml(System.Xml.XmlReader reader)
		{
			if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
			{
				// Captured before ReadStartElement moves past the start tag, because afterwards
				// the reader can no longer tell whether an end tag follows.
				bool isEmptyElement = reader.IsEmptyElement;
				this.ColumnName = reader[ImportTableInfosExcelColumn.XML_ATTRIBUTE_COLUMN_NAME];
				this.WorksheetName = reader[ImportTableInfosExcelColumn.XML_ATTRIBUTE_WORKSHEET_NAME];
				this.ColumnIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_INDEX]);
				this.StartRowIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_START_ROW_INDEX]);
				this.EndRowIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_END_ROW_INDEX]);

				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					// Child elements carry no data for this type and are skipped one by one up to
					// the end tag, which is then consumed so the reader ends up after this
					// element.
					while (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
						reader.Skip();
					reader.ReadEndElement();
				}
			}
		}

		public void WriteXml(System.Xml.XmlWriter writer)
		{
			// XmlWriter writes a null value as an empty attribute, so a null name reads back as an
			// empty string.
			writer.WriteAttributeString(ImportTableInfosExcelColumn.XML_ATTRIBUTE_COLUMN_NAME, this.ColumnName);
			writer.WriteAttributeString(ImportTableInfosExcelColumn.XML_ATTRIBUTE_WORKSHEET_NAME, this.WorksheetName);
			writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_INDEX, this.ColumnIndex.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_START_ROW_INDEX, this.StartRowIndex.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_END_ROW_INDEX, this.EndRowIndex.ToString());
		}
	}
}
