/*
 * Splits a tooltip's HTML table into rows of header and data cells by scanning for tag brackets
 * rather than using an HTML parser. Text between tags gathers in a builder. The builder is written
 * to the current cell whenever a new tr, th or td opens, and once more at the end. Callers read
 * the result through Trs.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Collections.Generic;
    using System.Text;

    public class ChannelStatusTable
    {
        private List<ChannelStatusTr> _trs;

        #region Constructors

        public ChannelStatusTable()
        {
        }

        public ChannelStatusTable(string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                // Line breaks and the outer table tags are removed, so only row and cell tags
                // shape the structure. Null or empty input leaves Trs empty.
                content = content.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(@"<table class=""ComponentToolTip"">", string.Empty).Replace("</table>", string.Empty).Trim();

                int startIndex = 0;
                ChannelStatusTr tr = null;
                ChannelStatusTh th = null;
                ChannelStatusTd td = null;
                StringBuilder builder = new StringBuilder();

                int brackIndex = content.IndexOf('<', startIndex);
                int brackEndIndex = content.IndexOf('>', startIndex);

                // Scanning stops when no '<' remains or when the next '>' comes before the next
                // '<'. Text after the last tag is never added to any cell.
                while (brackIndex >= 0 && brackEndIndex > brackIndex && brackEndIndex < content.Length)
                {
                    string text = (brackIndex > startIndex) ? content.Substring(startIndex, brackIndex - startIndex) : string.Empty;

                    builder.Append(text);

                    string element = content.Substring(brackIndex + 1, brackEndIndex - brackIndex - 1);

                    // A new row or cell closes the current cell by saving its collected text. Text
                    // between <tr> and the first cell has no cell to go to and is discarded.
                    if (element.StartsWith("tr") || element.StartsWith("th") || element.StartsWith("td"))
                    {
                        if (th != null)
                        {
                            th.Content = builder.ToString();
                        }
                        else if (td != null)
                        {
                            td.Content = builder.ToString();
                        }

                        builder = new StringBuilder();
                        th = null;
                        td = null;

                        ChannelStatusTableEntityType type = element.StartsWith("tr")
                                                                ? ChannelStatusTableEntityType.Tr
                                                                : element.StartsWith("th")
                                                                      ? ChannelStatusTableEntityType.Th
                                                                      : ChannelStatusTableEntityType.Td;

                        switch (type)
                        {
                            case ChannelStatusTableEntityType.Tr:
                                tr = new ChannelStatusTr();
                                this.Trs.Add(tr);
                                break;

                            case ChannelStatusTableEntityType.Th:
                                th = new ChannelStatusTh();

                                // A cell seen before any <tr> is created but joined to no row, so
                                // its content is lost.
                                if (tr != null)
                                {
                                    tr.Ths.Add(th);
                                }

                                break;

                            case ChannelStatusTableEntityType.Td:
                                td = new ChannelStatusTd();

                                if (tr != null)
                                {
                                    tr.Tds.Add(td);
                                }

                                break;
                        }
                    }
                    else if (!element.StartsWith("/tr") && !element.StartsWith("/th") && !element.StartsWith("/td"))
                    {
                        // Closing row and cell tags are dropped, but every other tag is kept in
                        // the cell text. Example: "<tr><th>Name</th><td>A<b>B</b></td></tr>"
                        // yields one row with header "Name" and data cell "A<b>B</b>". This is why
                        // callers strip <center> and look for <a> themselves.
                        builder.AppendFormat("<{0}>", element);
                    }

                    startIndex = (brackEndIndex >= 0) ? brackEndIndex + 1 : startIndex + 1;

                    brackIndex = content.IndexOf('<', startIndex);
                    brackEndIndex = content.IndexOf('>', startIndex);
                }

                // Saves the text of the last open cell, since no later tag would do it.
                if (th != null)
                {
                    th.Content = builder.ToString();
                }
                else if (td != null)
                {
                    td.Content = builder.ToString();
                }
            }
        }

        #endregion Constructors

        public List<ChannelStatusTr> Trs
        {
            get
            {
                // Created on demand, so Trs is never null and the parsing loop can add rows
                // straight away.
                if (this._trs == null)
                {
                    this._trs = new List<ChannelStatusTr>();
                }

                return this._trs;
            }
        }
    }
}
