/*
 * Keeps a row's cells in insertion order, along with a header flag and a colour switch. The Add
 * helpers wrap text or a table in a new cell and pass it to AddCell.
 */
using System.Collections.Generic;

namespace Almevan.Report
{
    public class TableDataRow
    {
        private List<TableDataCell> _cells;

        public TableDataRow()
        {
        }

        public TableDataRow(bool isHeader)
        {
            IsHeader = isHeader;
        }

        public bool IsHeader { get; set; }

        public bool ColorSwitch { get; set; }

        /// <summary>
        /// The list is created on first read, so callers can add cells without setting it up first.
        /// </summary>
        public List<TableDataCell> Cells
        {
            get
            {
                if (_cells == null)
                {
                    _cells = new List<TableDataCell>();
                }

                return _cells;
            }
        }

        public void AddTextCell(string text)
        {
            AddCell(new TableDataCell(text));
        }

        public void AddTextCell(string text, int colSpan)
        {
            // colSpan is stored as given, with no range check.
            AddCell(new TableDataCell(text) { ColSpan = colSpan });
        }

        public void AddTableCell(TableData table)
        {
            AddCell(new TableDataCell(table));
        }

        public void AddCell(TableDataCell cell)
        {
            Cells.Add(cell);
        }
    }
}
