/*
 * Holds where a table's entries are imported from, either an Excel source file with its column
 * mappings or a named database connection with an SQL query, and stores that choice as XML.
 * ImportType decides which of the other properties count. The constructors set it together with
 * their matching fields, and WriteXml emits only the elements for the current type. ReadXml must
 * read the type attribute before the children, because it uses that value to pick which child
 * elements to keep. The static helper at the end turns an import type into a localized label.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Table
{
    public class ImportTableInfos : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_IMPORT_TYPE = "ImportType";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
        public const string XML_ATTRIBUTE_DATABASE_CONNECTION_NAME = "DatabaseConnectionName";
        public const string XML_ELEMENT_FILE = "File";
        public const string XML_ELEMENT_SQL = "Sql";
        public const string XML_ELEMENT_IMPORT_TABLE_INFOS_EXCEL_COLUMN = "ImportTableInfosExcelColumn";

        #endregion Constants

        #region Private fields

        /// <summary>
        /// Backing list for ExcelColumns. It stays null until the getter is first read or a list is
        /// assigned, which lets ContainsExcelColumn test for columns without allocating one.
        /// </summary>
        private List<ImportTableInfosExcelColumn> _excelColumns;

        #endregion Private fields

        #region Constructors

        public ImportTableInfos()
        {
        }

        public ImportTableInfos(OpenSaveEntry sourceFile, List<ImportTableInfosExcelColumn> excelColumns)
        {
            ImportType = ImportTableEntryType.Excel;
            SourceFile = sourceFile;
            ExcelColumns = excelColumns;
        }

        public ImportTableInfos(string databaseConnectionName, string sqlQuery)
        {
            ImportType = ImportTableEntryType.SQL;
            DatabaseConnectionName = databaseConnectionName;
            SQLQuery = sqlQuery;
        }

        /// <summary>
        /// Deep copy: the source file and every Excel column are cloned through their own copy
        /// constructors, so edits on the copy do not reach the original's objects. A null argument
        /// leaves a default instance.
        /// </summary>
        public ImportTableInfos(ImportTableInfos copy)
        {
            if (copy != null)
            {
                ImportType = copy.ImportType;
                DatabaseConnectionName = copy.DatabaseConnectionName;
                SQLQuery = copy.SQLQuery;

                if (copy.SourceFile != null) { SourceFile = new OpenSaveEntry(copy.SourceFile); }
                if (copy.ContainsExcelColumn)
                {
                    // ExcelColumns creates the list on first read, so Add works here even though
                    // the new instance started with no list.
                    foreach (ImportTableInfosExcelColumn excelColumn in copy.ExcelColumns) { ExcelColumns.Add(new ImportTableInfosExcelColumn(excelColumn)); }
                }
            }
        }

        #endregion Constructors

        #region Properties

        public ImportTableEntryType ImportType { get; set; }
        public OpenSaveEntry SourceFile { get; set; }
        public string DatabaseConnectionName { get; set; }
        public string SQLQuery { get; set; }

        public List<ImportTableInfosExcelColumn> ExcelColumns
        {
            get
            {
                if (_excelColumns == null) { _excelColumns = new List<ImportTableInfosExcelColumn>(); }
                return _excelColumns;
            }

            set
            {
                _excelColumns = value;
            }
        }
        /// <summary>
        /// Checks the field first, so asking the question never creates an empty list through the
        /// getter.
        /// </summary>
        public bool ContainsExcelColumn { get { return _excelColumns != null && ExcelColumns.Count > 0; } }
        #endregion Properties

        #region Inherited methods

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Read before ReadStartElement, since attributes are no longer reachable once the
                // reader moves into the content. The loop below relies on this value to decide
                // which children to keep.
                ImportType = EnumUtil.TryParse<ImportTableEntryType>(reader[XML_ATTRIBUTE_IMPORT_TYPE], ImportTableEntryType.Excel);

                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE && ImportType == ImportTableEntryType.Excel)
                        {
                            // The flag is taken before ReadElementContentAsString, which consumes
                            // the element and moves the reader past its attributes.
                            bool useLibrary = reader[XML_ATTRIBUTE_USE_LIBRARY].TryParseBool();
                            string value = reader.ReadElementContentAsString();

                            if (!value.IsNullOrEmpty())
                            {
                                // A library value is looked up as a document id, and SourceFile is
                                // set only when the lookup reports it found. A local path is kept
                                // only if the file exists on disk at load time. In both failing
                                // cases SourceFile stays null and the reference is not kept.
                                if (useLibrary)
                                {
                                    GetLibraryDocumentResult result = LibraryUtil.GetLibraryDocument(value, null);
                                    if (result != null && result.Found) { SourceFile = result.OpenSaveEntry; }
                                }
                                else if (new FileInfo(value).Exists)
                                {
                                    SourceFile = new OpenSaveEntry(value);
                                }
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_SQL && ImportType == ImportTableEntryType.SQL)
                        {
                            DatabaseConnectionName = reader[XML_ATTRIBUTE_DATABASE_CONNECTION_NAME];
                            SQLQuery = reader.ReadElementContentAsString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_IMPORT_TABLE_INFOS_EXCEL_COLUMN && ImportType == ImportTableEntryType.Excel)
                        {
                            ImportTableInfosExcelColumn excelColumn = new ImportTableInfosExcelColumn();
                            excelColumn.ReadXml(reader);
                            ExcelColumns.Add(excelColumn);
                        }
                        else
                        {
                            // Elements that do not belong to the current import type, such as a
                            // Sql element under an Excel import, are skipped whole rather than
                            // read.
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_IMPORT_TYPE, ImportType.ToString());

            switch (ImportType)
            {
                case ImportTableEntryType.Excel:
                    if (SourceFile != null)
                    {
                        writer.WriteStartElement(XML_ELEMENT_FILE);
                        writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, SourceFile.UseLibrary.ToString());
                        // For library files the document id is written, or an empty string when no
                        // document is attached. ReadXml ignores empty content, so such an entry
                        // comes back with a null SourceFile.
                        if (SourceFile.UseLibrary) { writer.WriteString(SourceFile.LibraryFile.LibraryDocument != null ? SourceFile.LibraryFile.LibraryDocument.Id : string.Empty); }
                        else { writer.WriteString(SourceFile.LocalFullName); }
                        writer.WriteEndElement();
                    }
                    if (ContainsExcelColumn) { XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_IMPORT_TABLE_INFOS_EXCEL_COLUMN, ExcelColumns); }
                    break;
                case ImportTableEntryType.SQL:
                    // The Sql element is written even when the connection name or query is null,
                    // whereas the Excel branch omits File when SourceFile is null.
                    writer.WriteStartElement(XML_ELEMENT_SQL);
                    writer.WriteAttributeString(XML_ATTRIBUTE_DATABASE_CONNECTION_NAME, DatabaseConnectionName);
                    writer.WriteString(SQLQuery);
                    writer.WriteEndElement();
                    break;
            }
        }

        #endregion IXmlSerializable

        #endregion Inherited methods
    }

    public static class ImportTableEntryTypeUtil
    {
        public static string GetDisplayName(this ImportTableEntryType type)
        {
            // The resource key is the prefix plus the enum member name, so Excel looks up
            // lblImportTableEntryType_Excel and SQL looks up lblImportTableEntryType_SQL.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblImportTableEntryType_" + type.ToString());
        }
    }
}
