/*
 * Holds the settings for one extra import, which is either an Excel source file with a list of
 * column selections or a database connection name with a SQL query. The two typed constructors
 * choose the kind, and the copy constructor duplicates the file entry and each column. ReadXml and
 * WriteXml round-trip the object through XML. ImportType is stored as an attribute on the element
 * and is read first, because it decides which child elements are written and which are accepted
 * when reading back.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	/// <summary>
	/// Encapsule les informations pour chacun des imports additionnels des intrants.
	/// </summary>
	public class ImportExtraContentInfos : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_IMPORT_TYPE = "ImportType";
		public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
		public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";

		public const string XML_ELEMENT_FILE = "File";
		public const string XML_ELEMENT_SQL = "Sql";
		public const string XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS_EXCEL_COLUMN = "ImportExtraContentInfosExcelColumn";

		/// <summary>
		/// Stays null until ExcelColumns is first read, so an object with no columns never
		/// allocates a list.
		/// </summary>
		private List<ImportExtraContentInfosExcelColumn> _excelColumns = null;

		public ImportExtraContentInfos()
		{
		}

		public ImportExtraContentInfos(OpenSaveEntry sourceFile, List<ImportExtraContentInfosExcelColumn> excelColumns)
		{
			this.ImportType = ImportExtraContentEntryType.Excel;
			this.SourceFile = sourceFile;
			// Stores the caller's list reference itself, so later changes to that list show up
			// here.
			this.ExcelColumns = excelColumns;
		}

		public ImportExtraContentInfos(string databaseConnectionName, string sqlQuery)
		{
			this.ImportType = ImportExtraContentEntryType.SQL;
			this.DatabaseConnectionName = databaseConnectionName;
			this.SQLQuery = sqlQuery;
		}

		public ImportExtraContentInfos(ImportExtraContentInfos copy)
		{
			if (copy != null)
			{
				this.ImportType = copy.ImportType;
				this.DatabaseConnectionName = copy.DatabaseConnectionName;
				this.SQLQuery = copy.SQLQuery;

				// Builds a new OpenSaveEntry from the source's entry instead of sharing the same
				// reference.
				if (copy.SourceFile != null) { this.SourceFile = new OpenSaveEntry(copy.SourceFile); }

				// Each column goes through its copy constructor, so editing a column on the copy
				// leaves the original's columns untouched.
				if (copy.ContainsExcelColumn)
				{
					foreach (ImportExtraContentInfosExcelColumn item in copy.ExcelColumns)
					{
						this.ExcelColumns.Add(new ImportExtraContentInfosExcelColumn(item));
					}
				}
			}
		}

		public ImportExtraContentEntryType ImportType { get; set; }
		public OpenSaveEntry SourceFile { get; set; }
		public string DatabaseConnectionName { get; set; }
		public string SQLQuery { get; set; }

		public List<ImportExtraContentInfosExcelColumn> ExcelColumns
		{
			get
			{
				// The getter never returns null: a null set through the setter is replaced by a
				// new empty list on the next read.
				if (_excelColumns == null) { _excelColumns = new List<ImportExtraContentInfosExcelColumn>(); }
				return _excelColumns;
			}
			set
			{
				_excelColumns = value;
			}
		}

		public bool ContainsExcelColumn
		{
			get
			{
				// Tests the field before the property so that asking does not create an empty
				// list.
				return (_excelColumns != null && this.ExcelColumns.Count > 0);
			}
		}

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Captured before ReadStartElement moves the reader on; a self-closing element has
				// no end tag, so ReadEndElement must be skipped for it.
				bool isEmptyElement = reader.IsEmptyElement;

				this.ImportType = EnumUtil.TryParse<ImportExtraContentEntryType>(reader[XML_ATTRIBUTE_IMPORT_TYPE], ImportExtraContentEntryType.Excel);
				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == XML_ELEMENT_FILE && this.ImportType == ImportExtraContentEntryType.Excel)
						{
							// The attribute must be read before ReadElementContentAsString, which
							// moves the reader past the element.
							bool useLibrary = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_LIBRARY]);

							string file = reader.ReadElementContentAsString();
							// Empty content, a library lookup that is not found, or a missing
							// local file all leave SourceFile as it was.
							if (!string.IsNullOrEmpty(file))
							{
								if (useLibrary)
								{
									// With UseLibrary true the content is a library document id,
									// which matches what WriteXml writes in that case.
									GetLibraryDocumentResult result = LibraryUtil.GetLibraryDocument(null, file);
									if (result != null && result.Found)
									{
										this.SourceFile = result.OpenSaveEntry;
									}
								}
								else if (new FileInfo(file).Exists)
								{
									this.SourceFile = new OpenSaveEntry(file);
								}
							}
						}
						else if (reader.LocalName == XML_ELEMENT_SQL && this.ImportType == ImportExtraContentEntryType.SQL)
						{
							this.DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
							this.SQLQuery = reader.ReadElementContentAsString(); ;
						}
						else if (reader.LocalName == XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS_EXCEL_COLUMN && this.ImportType == ImportExtraContentEntryType.Excel)
						{
							ImportExtraContentInfosExcelColumn child = new ImportExtraContentInfosExcelColumn();
							child.ReadXml(reader);

							this.ExcelColumns.Add(child);
						}
						else
						{
							// Skips elements that are unknown or don't match ImportType, along
							// with their subtrees, so the loop reaches the next sibling.
							reader.Skip();
						}
					}

					reader.ReadEndElement();
				}
			}
		}

		/// <summary>
		/// Writes only attributes and children, while the caller writes the enclosing element.
		/// Example: an Excel entry with a local file produces a File element with
		/// UseLibrary="False" and the path as its text.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_IMPORT_TYPE, this.ImportType.ToString());
			switch (this.ImportType)
			{
				case ImportExtraContentEntryType.Excel:
					if (this.SourceFile != null)
					{
						writer.WriteStartElement(XML_ELEMENT_FILE);
						writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, this.SourceFile.UseLibrary.ToString());
						if (this.SourceFile.UseLibrary)
						{
							// Writes an empty string when there is no library document, and
							// ReadXml then leaves SourceFile unset for that empty content.
							writer.WriteString(this.SourceFile.LibraryFile.LibraryDocument != null ? this.SourceFile.LibraryFile.LibraryDocument.Id : string.Empty);
						}
						else
						{
							writer.WriteString(this.SourceFile.LocalFullName);
						}
						writer.WriteEndElement();
					}

					// No column elements are written for an empty or never-created list.
					if (this.ContainsExcelColumn) { XmlUtil.WriteXmlSerializableEnumerable<ImportExtraContentInfosExcelColumn>(writer, XML_ELEMENT_IMPORT_EXTRA_CONTENT_INFOS_EXCEL_COLUMN, this.ExcelColumns); }
					break;
				case ImportExtraContentEntryType.SQL:
					// The connection name goes in an attribute and the query goes in the element
					// text, matching the SQL branch of ReadXml.
					writer.WriteStartElement(XML_ELEMENT_SQL);
					writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_CONNECTION_NAME, this.DatabaseConnectionName);
					writer.WriteString(this.SQLQuery);
					writer.WriteEndElement();

					break;
			}
		}
	}
}
