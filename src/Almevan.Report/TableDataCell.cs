/*
 * A cell holds either text or a nested table, and its optional layout fields stay null unless set.
 */
namespace Almevan.Report
{
    public class TableDataCell
    {
        public TableDataCell(string text)
        {
            Text = text;
        }

        public TableDataCell(TableData table)
        {
            Table = table;
        }

        public string Text { get; set; }

        public TableData Table { get; set; }

        public int? ColSpan { get; set; }

        public int? Border { get; set; }

        public int? HorizontalAlignment { get; set; }

        public bool? Bold { get; set; }

        public bool IsText
        {
            get
            {
                // An empty string counts as no text, so a cell built with "" is neither text nor
                // table.
                return (string.IsNullOrEmpty(Text) == false);
            }
        }

        public bool IsTable
        {
            get
            {
                return (Table != null);
            }
        }
    }
}
