using System.Collections.Generic;
using System.Text;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The block delimiters of the Minimal Lower Layer Protocol (MLLP): a message is sent as
    /// &lt;VT&gt; message &lt;FS&gt;&lt;CR&gt;.
    /// </summary>
    public static class MLLPDelimiter
    {
        #region Constants

        /// <summary>
        /// Start of a block: vertical tab (0x0B).
        /// </summary>
        public const string StartOfBlock = "\u000B";

        /// <summary>
        /// End of a block: file separator (0x1C) then carriage return (0x0D).
        /// </summary>
        public const string EndOfBlock = "\u001C\r";

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the data in the MLLP block delimiters.
        /// </summary>
        public static string AddBlockDelimiters(string data)
        {
            return StartOfBlock + data + EndOfBlock;
        }

        /// <summary>
        /// Removes the MLLP block delimiters around the data.
        /// </summary>
        public static string RemoveBlockDelimiters(string data)
        {
            if (string.IsNullOrEmpty(data))
                return data;

            int start = data.IndexOf(StartOfBlock);
            start = start >= 0 ? start + StartOfBlock.Length : 0;
            int end = data.IndexOf(EndOfBlock[0], start);
            return end >= 0 ? data.Substring(start, end - start) : data.Substring(start);
        }

        /// <summary>
        /// Whether the data received so far ends with the end of a block.
        /// </summary>
        public static bool EndsWithEndOfBlock(StringBuilder data)
        {
            if (data == null || data.Length < EndOfBlock.Length)
                return false;
            for (int i = 0; i < EndOfBlock.Length; i++)
            {
                if (data[data.Length - EndOfBlock.Length + i] != EndOfBlock[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the data of each complete block (between the start and the end of a block) of the stream content.
        /// </summary>
        public static List<string> ExtractData(string content)
        {
            var blocks = new List<string>();
            if (string.IsNullOrEmpty(content))
                return blocks;

            int position = 0;
            while (position < content.Length)
            {
                int start = content.IndexOf(StartOfBlock, position);
                if (start < 0)
                    break;
                start += StartOfBlock.Length;
                int end = content.IndexOf(EndOfBlock, start, System.StringComparison.Ordinal);
                if (end < 0)
                    break;
                blocks.Add(content.Substring(start, end - start));
                position = end + EndOfBlock.Length;
            }
            return blocks;
        }

        #endregion
    }
}
