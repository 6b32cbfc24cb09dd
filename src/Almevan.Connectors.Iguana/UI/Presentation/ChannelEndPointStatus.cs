/*
 * Turns an HTML tooltip table for one channel end point into typed values. The constructor hands
 * the raw markup to ChannelStatusTable. It reads the end point kind and channel type from the
 * first header cell and pulls a MapperGuid query value out of a link in the second row. It then
 * collects each later header/data pair into Properties. Any exception while parsing is swallowed,
 * so the object can be left partly filled.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Collections.Generic;
    using Almevan.Shared;
    using Almevan.Shared.Util;

    public class ChannelEndPointStatus
    {
        #region Fields

        private Dictionary<ChannelStatusPropertyType, string> _properties;

        #endregion Fields

        #region Constructors

        public ChannelEndPointStatus()
        {
        }

        public ChannelEndPointStatus(string content)
        {
            try
            {
                ChannelStatusTable table = new ChannelStatusTable(content);

                if (table.Trs.Count > 0 && table.Trs[0].Ths.Count > 0 && !string.IsNullOrEmpty(table.Trs[0].Ths[0].Content))
                {
                    string type = table.Trs[0].Ths[0].Content;
                    // The header is split at its first colon, e.g. "Destination: X" gives name
                    // "Destination" and channel text "X"; with no colon, a leading colon or
                    // nothing after it, Type stays at its default.
                    int colonIndex = type.IndexOf(':');

                    if (colonIndex > 0 && colonIndex + 1 < type.Length)
                    {
                        string name = type.Substring(0, colonIndex).Trim();
                        string typesTr = type.Substring(colonIndex + 1).Trim();

                        this.Type = (name == "Destination") ? ChannelEndPointType.Destination : ChannelEndPointType.Source;

                        if (this.Type == ChannelEndPointType.Source)
                        {
                            // Only the field matching the end point kind is set and the other
                            // keeps its default; any name but exactly "Destination" counts as
                            // Source. The text is matched by enum description, with LLPListener
                            // passed as the default.
                            this.FromChannelType = typesTr.TryParse(FromChannelType.LLPListener, ParseEnumType.Description);
                        }
                        else
                        {
                            this.ToChannelType = typesTr.TryParse(ToChannelType.ToTranslator, ParseEnumType.Description);
                        }
                    }
                }

                if (table.Trs.Count > 1 && table.Trs[1].Tds.Count > 0 && !string.IsNullOrEmpty(table.Trs[1].Tds[0].Content))
                {
                    string content1 = table.Trs[1].Tds[0].Content.Replace("<center>", string.Empty).Replace("</center>", string.Empty);

                    if (content1.StartsWith("<a"))
                    {
                        // Cell text keeps its inner tags, so the link is found in raw markup: the
                        // href value starts six characters after the match and runs to the next
                        // double quote. Because toIndex must exceed fromIndex + 7, the value holds
                        // at least two characters.
                        int fromIndex = content1.IndexOf("href=\"");
                        int toIndex = content1.IndexOf("\"", fromIndex + 7);

                        if (fromIndex > 0 && toIndex > fromIndex + 7 && toIndex < content1.Length)
                        {
                            string mapper = content1.Substring(fromIndex + 6, toIndex - fromIndex - 6);
                            // "MapperGuid=" is 11 characters, hence the offsets. Example: mapper
                            // "status?MapperGuid=abc&x=1" gives mapperKeyIndex 7, value start 18
                            // and '&' at 21, so MapperGuid is "abc". Without a later '&', the rest
                            // of the string is taken.
                            int mapperKeyIndex = mapper.IndexOf("MapperGuid=");
                            int mapperKeyEndIndex = mapperKeyIndex >= 0 ? mapper.IndexOf("&", mapperKeyIndex) : -1;

                            if (mapperKeyIndex >= 0 && mapperKeyIndex + 11 < mapper.Length)
                            {
                                this.MapperGuid = (mapperKeyEndIndex > mapperKeyIndex + 11)
                                                      ? mapper.Substring(mapperKeyIndex + 11, (mapperKeyEndIndex - mapperKeyIndex - 11))
                                                      : mapper.Substring(mapperKeyIndex + 11);
                            }
                        }
                    }
                }

                // Starts at row 1 so the type header in row 0 is never read as a property, while
                // row 1 can feed both the link above and a property. Only a row's first header and
                // first data cell are used.
                for (int i = 1; i < table.Trs.Count; i++)
                {
                    ChannelStatusTr tr = table.Trs[i];

                    if (tr.Ths.Count > 0 && tr.Tds.Count > 0)
                    {
                        // Headers are matched by enum description and unrecognised ones map to
                        // Other. The first value stored for a key wins, so later duplicates,
                        // including further Other rows, are dropped.
                        ChannelStatusPropertyType key = tr.Ths[0].Content.TryParse(ChannelStatusPropertyType.Other, ParseEnumType.Description);
                        string value = tr.Tds[0].Content;

                        if (!this.Properties.ContainsKey(key))
                        {
                            this.Properties.Add(key, value);
                        }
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
        /// Gets or sets the type.
        /// </summary>
        public ChannelEndPointType Type { get; set; }

        /// <summary>
        /// Gets or sets the from channel type.
        /// </summary>
        public FromChannelType FromChannelType { get; set; }

        /// <summary>
        /// Gets or sets the to channel type.
        /// </summary>
        public ToChannelType ToChannelType { get; set; }

        /// <summary>
        /// Gets or sets the mapper guid.
        /// </summary>
        public string MapperGuid { get; set; }

        /// <summary>
        /// Gets a value indicating whether contains properties.
        /// </summary>
        public bool ContainsProperties
        {
            get
            {
                return this._properties != null && this._properties.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        public Dictionary<ChannelStatusPropertyType, string> Properties
        {
            get
            {
                // Created on demand, so the getter never returns null, even after the setter was
                // given null.
                if (this._properties == null)
                {
                    this._properties = new Dictionary<ChannelStatusPropertyType, string>();
                }

                return this._properties;
            }

            set
            {
                this._properties = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the raw cell markup for the key, or an empty string when it is absent.
        /// </summary>
        public string GetProperty(ChannelStatusPropertyType property)
        {
            if (this.Properties.ContainsKey(property))
            {
                return this.Properties[property];
            }

            return string.Empty;
        }

        #endregion Methods
    }
}
