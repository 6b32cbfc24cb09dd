/*
 * Groups CxDataTable instances and builds them from a System.Data.DataSet, from XML, or from a
 * JSON array of objects. The JSON path runs FromJson, then GetDataSet, then GetTable, which fills
 * columns first and then rows. That order is needed because GetEntries walks table.Columns to
 * create one entry per column for each row. Every table gets its DataSet back-reference set, and
 * in the XML path this happens after the table's ReadXml.
 */
using System.Collections.Generic;
using Almevan.Shared.Util;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Almevan.Shared
{
    public class CxDataSet : IXmlSerializable
    {
        public const string XML_ELEMENT_TABLE = "Table";

        private List<CxDataTable> _tables;

        public CxDataSet()
        {

        }

        public CxDataSet(DataSet dataSet)
        {
            if(dataSet != null)
            {
                for(int i = 0; i < dataSet.Tables.Count; i++)
                {
                    // The loop position becomes each table's TableIndex.
                    Tables.Add(new CxDataTable(this, dataSet.Tables[i], i));
                }
            }
        }

        public List<CxDataTable> Tables
        {
            get
            {
                if (_tables == null)
                    _tables = new List<CxDataTable>();
                return _tables;
            }

            set
            {
                _tables = value;
            }
        }

        /// <summary>
        /// Checks the field first so that asking does not allocate the list through the Tables
        /// getter.
        /// </summary>
        public bool ContainsTable
        {
            get
            {
                return (_tables != null && Tables.Count > 0);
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
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_TABLE)
                        {
                            CxDataTable table = new CxDataTable();
                            table.ReadXml(reader);
                            // The back-reference is not part of the XML, so it is restored here
                            // after the table is read.
                            table.DataSet = this;
                            Tables.Add(table);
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
            // With no tables nothing is written, leaving the caller's element empty.
            if (ContainsTable)
                XmlUtil.WriteXmlSerializableEnumerable<CxDataTable>(writer, XML_ELEMENT_TABLE, Tables);
        }

        /// <summary>
        /// A JSON array always yields a data set with exactly one table.
        /// </summary>
        public static CxDataSet FromJson(string json)
        {
            return GetDataSet(JArray.Parse(json));
        }

        private static CxDataSet GetDataSet(JArray jArray)
        {
            CxDataSet dataSet = new CxDataSet();
            dataSet.Tables.Add(GetTable(jArray, dataSet));
            return dataSet;
        }

        private static CxDataTable GetTable(JArray jArray, CxDataSet dataSet)
        {
            CxDataTable table = new CxDataTable()
            {
                DataSet = dataSet
            };
            table.Columns.AddRange(GetColumns(jArray, table));
            table.Rows.AddRange(GetRows(jArray, table));
            return table;
        }

        private static IEnumerable<CxDataColumn> GetColumns(JArray jArray, CxDataTable table)
        {
            // Descendants reaches properties at every depth, so names inside nested objects also
            // become columns. For [{"a":1,"b":2},{"b":3,"c":4}] the names a, b and c each appear
            // once and get indexes 0, 1 and 2, in the order Distinct returns them.
            List<string> distinctColumnNames = jArray
                .Descendants()
                .OfType<JProperty>()
                .Select(x => x.Name)
                .Distinct()
                .ToList();

            for (int columnIndex = 0; columnIndex < distinctColumnNames.Count; columnIndex++)
            {
                yield return new CxDataColumn()
                {
                    Table = table,
                    ColumnIndex = columnIndex,
                    ColumnName = distinctColumnNames[columnIndex]
                };
            }
        }

        private static IEnumerable<CxDataRow> GetRows(JArray jArray, CxDataTable table)
        {
            for (int rowIndex = 0; rowIndex < jArray.Count; rowIndex++)
            {
                // Array elements that are not objects produce no row, but rowIndex still advances,
                // so [{"a":1}, 5, {"a":2}] gives rows with RowIndex 0 and 2.
                if (jArray[rowIndex] is JObject jObject)
                {
                    CxDataRow cxRow = new CxDataRow()
                    {
                        Table = table,
                        RowIndex = rowIndex
                    };
                    cxRow.Entries.AddRange(GetEntries(jObject, table, cxRow));

                    yield return cxRow;
                }
            }
        }

        private static IEnumerable<CxDataEntry> GetEntries(JObject jObject, CxDataTable table, CxDataRow row)
        {
            foreach (var column in table.Columns)
            {
                // A column the object lacks becomes an empty string, and every entry is created
                // with IsValid true.
                string value = jObject[column.ColumnName]?.ToString() ?? string.Empty;
                yield return new CxDataEntry(row, value, true, column.ColumnIndex);
            }
        }
    }
}
