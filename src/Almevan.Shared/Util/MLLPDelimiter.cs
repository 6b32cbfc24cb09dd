using System.Collections.Generic;
using System.Text;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Block delimiters of the HL7 Minimal Lower Layer Protocol: &lt;VT&gt; data &lt;FS&gt;&lt;CR&gt;.
    /// </summary>
    public static class MLLPDelimiter
    {
        #region Constants

        /// <summary>
        /// Start of a block (vertical tab, 0x0B).
        /// </summary>
        private const string StartOfBlock = "\u000B";

        /// <summary>
        /// End of a block (file separator 0x1C followed by carriage return 0x0D).
        /// </summary>
        public const string EndOfBlock = "\u001C\r";

        #endregion

        #region Methods

        /// <summary>
        /// Wraps the data in a block.
        /// </summary>
        public static string AddBlockDelimiters(string data)
        {
            return StartOfBlock + data + EndOfBlock;
        }

        /// <summary>
        /// Removes the block delimiters around the data (and a lone end-of-block character).
        /// </summary>
        public static string RemoveBlockDelimiters(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }
            int start = data.IndexOf(StartOfBlock[0]);
            int end = data.LastIndexOf(EndOfBlock[0]);
            start = start >= 0 ? start + 1 : 0;
            end = end >= start ? end : data.Length;
            return data.Substring(start, end - start);
        }

        /// <summary>
        /// Indicates if the received characters end with the end of a block.
        /// </summary>
        public static bool EndsWithEndOfBlock(StringBuilder received)
        {
            return received != null && received.Length >= EndOfBlock.Length
                && received[received.Length - 2] == EndOfBlock[0] && received[received.Length - 1] == EndOfBlock[1];
        }

        /// <summary>
        /// Returns the data of each block of the received characters.
        /// </summary>
        public static List<string> ExtractData(string received)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(received))
            {
                return result;
            }
            int position = 0;
            while (position < received.Length)
            {
                int start = received.IndexOf(StartOfBlock[0], position);
                if (start < 0)
                {
                    break;
                }
                int end = received.IndexOf(EndOfBlock[0], start + 1);
                if (end < 0)
                {
                    result.Add(received.Substring(start + 1));
                    break;
                }
                result.Add(received.Substring(start + 1, end - start - 1));
                position = end + 1;
            }
            return result;
        }

        #endregion
    }
}
