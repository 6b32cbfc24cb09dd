/*
 * Represents one named table of columns and rows, built either by copying a System.Data.DataTable
 * or by reading XML. It writes itself back as Name and TableIndex attributes followed by Column
 * and Row child elements. Each column and row holds a Table back-reference set by this class, and
 * ColumnMapping gives a cached index-to-name lookup over Columns. Columns and Rows are created
 * lazily, and the Contains checks test the fields so they never allocate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public class CxDataTable : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TABLE_INDEX = "TableIndex";

        public const string XML_ELEMENT_COLUMN = "Column";
        public const string XML_ELEMENT_ROW = "Row";

        #region Member Variables

        private List<CxDataColumn> _columns;
        private List<CxDataRow> _rows;

        private Dictionary<int, string> _columnMapping;

        #endregion

        public CxDataTable()
        {

        }

        /// <summary>
        /// The loop counter becomes each copied column's and row's index, so indexes match
        /// positions in the source DataTable.
        /// </summary>
        public CxDataTable(CxDataSet dataSet, DataTable table, int tableIndex)
        {
            // set dataset based on parameter
            // this is meant to be called only when you create a new CxDataTable from a DataTable
            this.DataSet = dataSet;

            if (table != null)
            {
                // copy basic properties
                this.Name = table.TableName;
                this.TableIndex = tableIndex;

                // create our own columns
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    this.Columns.Add(new CxDataColumn(this, table.Columns[i], i));
                }

                // create our own rows
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    this.Rows.Add(new CxDataRow(this, table.Rows[i], i));
                }
            }
        }

        #region Serializable Properties

        public string Name { get; set; }
        public int TableIndex { get; set; }

        /// <summary>
        /// Neither written by WriteXml nor read by ReadXml; CxDataSet assigns it after reading.
        /// </summary>
        public CxDataSet DataSet { get; set; }

        public List<CxDataColumn> Columns
        {
            get
            {
                if (_columns == null)
                    _columns = new List<CxDataColumn>();
                return _columns;
            }

            set
            {
                _columns = value;
            }
        }

        public bool ContainsColumn
        {
            get
            {
                return (_columns != null && Columns.Count > 0);
            }
        }

        public List<CxDataRow> Rows
        {
            get
            {
                if (_rows == null)
                    _rows = new List<CxDataRow>();
                return _rows;
            }

            set
            {
                _rows = value;
            }
        }

        public bool ContainsRow
        {
            get
            {
                return (_rows != null && Rows.Count > 0);
            }
        }

        #endregion

        #region Cache Properties

        /// <summary>
        /// Built once on first read and never rebuilt, so later additions to Columns are not
        /// reflected; read it only after the columns are complete.
        /// </summary>
        public Dictionary<int, string> ColumnMapping
        {
            get
            {
                if(_columnMapping == null)
                {
                    _columnMapping = CollectionUtil.GetDictionary(Columns, p => p.ColumnIndex, p => p.ColumnName);
                }

                return _columnMapping;
            }
        }

        #endregion

        #region Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement because a self-closing table has no end tag to
                // read.
                bool isEmpty = reader.IsEmptyElement;

                // read our field info
                Name = reader[XML_ATTRIBUTE_NAME];
                TableIndex = reader[XML_ATTRIBUTE_TABLE_INDEX].TryParseInt();

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Column and Row children may appear in any order, interleaved, and any other
                    // element is skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_COLUMN)
                        {
                            // read column
                            CxDataColumn column = new CxDataColumn();
                            column.ReadXml(reader);

                            // set table reference after we deserialize
                            column.Table = this;

                            // add to list
                            Columns.Add(column);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ROW)
                        {
                            // read row
                            CxDataRow row = new CxDataRow();
                            row.ReadXml(reader);

                            // set table reference after we deserialize
                            row.Table = this;

                            // add to list
                            Rows.Add(row);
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
            // Attributes must be written before the child elements, since XmlWriter cannot add
            // attributes once element content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_INDEX, TableIndex.ToString());

            // Empty or never-created lists write no child elements, which ReadXml reads back as
            // empty lists.
            if (ContainsColumn)
                writer.WriteXmlSerializableEnumerable<CxDataColumn>(XML_ELEMENT_COLUMN, Columns);
            if (ContainsRow)
                writer.WriteXmlSerializableEnumerable<CxDataRow>(XML_ELEMENT_ROW, Rows);
        }

        #endregion
    }
}
