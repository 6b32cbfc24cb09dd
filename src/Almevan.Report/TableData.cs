/*
 * Describes a report table as plain data: a title, a description, a border, relative column widths
 * and rows, where a cell may hold a nested TableData. The helper methods wrap text or a nested
 * table in a one-cell row with its colour switch and append it. Rows keep the order in which they
 * were added.
 */
using System.Collections.Generic;

namespace Almevan.Report
{
    public class TableData
    {
        private List<float> _relativeWidths;
        private List<TableDataRow> _rows;

        public TableData()
        {
            // Only this constructor sets Border to 1; the bool constructor leaves it at 0.
            Border = 1;
        }

        public TableData(bool autoAlternateRowColor)
        {
            AutoAlternateRowColor = autoAlternateRowColor;
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public bool AutoAlternateRowColor { get; set; }

        public int Border { get; set; }

        /// <summary>
        /// The list is created on first read, so it is never null unless the setter is given null.
        /// </summary>
        public List<float> RelativeWidths
        {
            get
            {
                if (_relativeWidths == null)
                {
                    _relativeWidths = new List<float>();
                }

                return _relativeWidths;
            }
            set
            {
                _relativeWidths = value;
            }
        }

        /// <summary>
        /// There is no setter; the list is created on first read and filled through AddRow or
        /// directly.
        /// </summary>
        public List<TableDataRow> Rows
        {
            get
            {
                if (_rows == null)
                {
                    _rows = new List<TableDataRow>();
                }

                return _rows;
            }
        }

        public void AddTextRow(string text, bool colorSwitch)
        {
            var row = new TableDataRow();
            row.ColorSwitch = colorSwitch;
            row.AddTextCell(text);
            AddRow(row);
        }

        public void AddTableRow(TableData table, bool colorSwitch)
        {
            var row = new TableDataRow();
            row.ColorSwitch = colorSwitch;
            row.AddTableCell(table);
            AddRow(row);
        }

        public void AddRow(TableDataRow row)
        {
            Rows.Add(row);
        }
    }
}
