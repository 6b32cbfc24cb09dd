/*
 * Reads a filter's tooltip table into two values: the MapperGuid from a link in the second row and
 * the milestone text from the third row. ChannelStatusTable does the splitting, and any exception
 * is swallowed, keeping whatever was set before it.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using Almevan.Shared.Util;

    public class ChannelFilterStatus
    {
        #region Constructors

        public ChannelFilterStatus()
        {
        }

        public ChannelFilterStatus(string content)
        {
            try
            {
                ChannelStatusTable table = new ChannelStatusTable(content);

                if (table.Trs.Count > 1 && table.Trs[1].Tds.Count > 0 && !string.IsNullOrEmpty(table.Trs[1].Tds[0].Content))
                {
                    string content1 = table.Trs[1].Tds[0].Content.Replace("<center>", string.Empty).Replace("</center>", string.Empty);

                    if (content1.StartsWith("<a"))
                    {
                        // Same link extraction as for end points: inside the quoted href value,
                        // the text after "MapperGuid=" (11 characters) runs to the next '&' or to
                        // the end.
                        int fromIndex = content1.IndexOf("href=\"");
                        int toIndex = content1.IndexOf("\"", fromIndex + 7);

                        if (fromIndex > 0 && toIndex > fromIndex + 7 && toIndex < content1.Length)
                        {
                            string mapper = content1.Substring(fromIndex + 6, toIndex - fromIndex - 6);
                            int mapperKeyIndex = mapper.IndexOf("MapperGuid=");
                            int mapperKeyEndIndex = (mapperKeyIndex >= 0) ? mapper.IndexOf("&", mapperKeyIndex) : -1;

                            if (mapperKeyIndex >= 0 && mapperKeyIndex + 11 < mapper.Length)
                            {
                                this.MapperGuid = (mapperKeyEndIndex > mapperKeyIndex + 11)
                                                      ? mapper.Substring(mapperKeyIndex + 11, (mapperKeyEndIndex - mapperKeyIndex - 11))
                                                      : mapper.Substring(mapperKeyIndex + 11);
                            }
                        }
                    }
                }

                if (table.Trs.Count > 2 && table.Trs[2].Ths.Count > 0 && !string.IsNullOrEmpty(table.Trs[2].Ths[0].Content))
                {
                    // Unlike the end point rows, this TryParse call passes no ParseEnumType, and
                    // only the third row's first header is checked.
                    ChannelStatusPropertyType type = table.Trs[2].Ths[0].Content.TryParse(ChannelStatusPropertyType.Other);

                    if (type == ChannelStatusPropertyType.Milestone)
                    {
                        // Keeps only the text before the first tag, e.g. "Done<br/>more" gives
                        // "Done". With no data cell, the milestone is an empty string.
                        this.Milestone = (table.Trs[2].Tds.Count > 0) ? table.Trs[2].Tds[0].Content.Split('<')[0] : string.Empty;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the mapper guid.
        /// </summary>
        public string MapperGuid { get; set; }

        public string Milestone { get; set; }

        #endregion Properties
    }
}
