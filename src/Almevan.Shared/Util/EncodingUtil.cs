/*
 * Decides whether bytes are well-formed UTF-8 and maps encoding names or code-page numbers to .NET
 * Encoding objects. A file name is opened and handed to the stream overload. That overload reads
 * at most one buffer from the start of the stream, trims any character cut off at the buffer's
 * end, and passes the bytes to the array overload. The array overload walks the bytes one sequence
 * at a time with IsValid. GetEncoding first tries the fixed names in GetEncodingFromList and
 * otherwise asks the framework; GetEncodingList supplies the same fixed names as display/value
 * pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Almevan.Shared.Util
{
    public class EncodingUtil
    {
        /// <summary>
        /// Value of the "Default" entry in GetEncodingList. Passing false for
        /// showHL7ReaderDefaultEncoding removes every entry whose value equals this constant.
        /// </summary>
        public const string HL7_READER_DEFAULT_ENCODING = "";

        /// <summary>
        /// The "-bom" suffix is what WithBOM tests for; GetEncodingFromList then builds an encoding
        /// that emits a byte order mark.
        /// </summary>
        public const string UTF_8_BOM = "utf-8-bom";
        public const string UTF_8 = "utf-8";

        // Windows-1252 (ANSI) encoding supports accents which US_ASCII doesn't support. 
        public const string WINDOWS_1252 = "windows-1252";

        /// <summary>
        /// Checks if the file is in UTF-8
        /// </summary>
        public static bool IsUtf8(string fileName)
        {
            // The stream overload seeks to the start, so the opened stream must support seeking;
            // the using block disposes the stream once the check returns.
            using (BufferedStream fs = new BufferedStream(File.OpenRead(fileName)))
            {
                return IsUtf8(fs);
            }
        }

        /// <summary>
        /// Checks if the stream is in UTF-8
        /// </summary>
        public static bool IsUtf8(Stream stream)
        {
            // Only the first buffer is examined, so a stream whose first bad byte lies past 32768
            // bytes still reports UTF-8. An empty stream reads 0 bytes, and the array check then
            // returns true.
            int BUFFER_SIZE = 32768;
            byte[] buffer = new byte[BUFFER_SIZE];

            // Go to the beginning of the stream
            stream.Seek(0, SeekOrigin.Begin);

            // Read the stream
            int numbytes = stream.Read(buffer, 0, BUFFER_SIZE);

            // A full buffer may end in the middle of a multi-byte character; leave that character out
            if (numbytes == BUFFER_SIZE)
            {
                // The loop steps back over at most three trailing continuation bytes (10xxxxxx) to
                // find the lead byte of the last character. Example: a buffer ending E2 82 moves
                // start back from 32767 to 32766, where E2 sits.
                int start = numbytes - 1;
                while (start > numbytes - 4 && (buffer[start] & 0xC0) == 0x80)
                {
                    start--;
                }

                // The lead byte's high bits give the sequence length: 110xxxxx gives 2, 1110xxxx
                // gives 3, 11110xxx gives 4, and anything else gives 1. With E2 at 32766, needed
                // is 3, and 32766+3 > 32768, so numbytes becomes 32766. An ASCII last byte gives
                // 32767+1, which is not greater than 32768, so nothing is cut.
                int needed = (buffer[start] & 0xE0) == 0xC0 ? 2 : (buffer[start] & 0xF0) == 0xE0 ? 3 : (buffer[start] & 0xF8) == 0xF0 ? 4 : 1;
                if (start + needed > numbytes)
                {
                    numbytes = start;
                }
            }

            // Check if it's UTF-8
            return IsUtf8(buffer, numbytes);
        }

        /// <summary>
        /// For UTF-8 encoding, see RFC 3629
        /// http://www.faqs.org/rfcs/rfc3629.html
        /// </summary>
        /// <returns></returns>
        public static bool IsUtf8(byte[] buffer, int length)
        {
            // bytes is filled by IsValid with the length of the sequence just checked; adding it
            // to position moves to the next lead byte.
            int position = 0;
            int bytes = 0;

            while (position < length)
            {
                // The first malformed or truncated sequence makes the whole buffer fail. IsValid
                // needs the same length so that it never reads past the valid part of the buffer.
                if (!IsValid(buffer, position, length, ref bytes))
                {
                    return false;
                }

                position += bytes;
            }

            return true;
        }

        /// <summary>
        /// Analyze up to four bytes and return true if they contain
        /// valid UTF-8 character
        /// For UTF-8 encoding, see RFC 3629
        /// http://www.faqs.org/rfcs/rfc3629.html
        /// </summary>
        public static bool IsValid(byte[] buffer, int position, int length, ref int bytes)
        {
            // length may be smaller than the array, as when the stream overload trims a partial
            // character, but it may never be larger.
            if (length > buffer.Length) throw new ArgumentException("Invalid length");
            // A position at or past the end is treated as an empty, valid sequence. IsUtf8's loop
            // never reaches this case; only direct callers can.
            if (position > length - 1)
            {
                bytes = 0;
                return true;
            }

            // Lead bytes 0x80–0xC1 and 0xF5–0xFF match no branch below and reach the final return
            // false. This covers stray continuation bytes, the overlong lead bytes C0/C1, and
            // bytes that are never valid in UTF-8.
            byte ch = buffer[position];

            // ASCII encoding
            if (ch <= 0x7F)
            {
                bytes = 1;
                return true;
            }

            // Non-overlong 2-byte
            if (ch >= 0xc2 && ch <= 0xdf)
            {
                // Need 1 more byte
                if (position > length - 2)
                {
                    bytes = 0;
                    return false;
                }

                // Next byte must be between 80..bf
                if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 2;
                return true;
            }

            // Excluding overlongs
            if (ch == 0xe0)
            {
                // Need 2 more bytes
                if (position > length - 3)
                {
                    bytes = 0;
                    return false;
                }

                // After E0 the second byte must be A0–BF, which rejects overlong forms. E0 A0 80
                // passes; E0 9F BF is refused.
                if (buffer[position + 1] < 0xa0 || buffer[position + 1] > 0xbf ||
                    buffer[position + 2] < 0x80 || buffer[position + 2] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 3;
                return true;
            }

            // Straight 3-byte     
            if (ch >= 0xe1 && ch <= 0xef)
            {
                // Need 2 more bytes
                if (position > length - 3)
                {
                    bytes = 0;
                    return false;
                }

                // For E1–EF any continuation byte 80–BF is accepted in both trailing positions.
                if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0xbf ||
                    buffer[position + 2] < 0x80 || buffer[position + 2] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 3;
                return true;
            }

            // Planes 1-3, 4-15
            if (ch == 0xf0)
            {
                // Need 3 more bytes
                if (position > length - 4)
                {
                    bytes = 0;
                    return false;
                }
                // After F0 the second byte must be 90–BF, which rejects four-byte forms of code
                // points below U+10000. F0 90 80 80 is the smallest accepted sequence.
                if (buffer[position + 1] < 0x90 || buffer[position + 1] > 0xbf ||
                    buffer[position + 2] < 0x80 || buffer[position + 2] > 0xbf ||
                    buffer[position + 3] < 0x80 || buffer[position + 3] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }

            // Plane 16
            if (ch == 0xf4)
            {
                // Need 3 more bytes
                if (position > length - 4)
                {
                    bytes = 0;
                    return false;
                }

                // After F4 the second byte is capped at 8F, so F4 8F BF BF passes and F4 90 80 80
                // is refused, keeping decoded values within U+10FFFF.
                if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0x8f ||
                    buffer[position + 2] < 0x80 || buffer[position + 2] > 0xbf ||
                    buffer[position + 3] < 0x80 || buffer[position + 3] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }

            // Planes 4-15
            if (ch >= 0xf1 && ch <= 0xf3)
            {
                // Need 3 more bytes
                if (position > length - 4)
                {
                    bytes = 0;
                    return false;
                }

                if (buffer[position + 1] < 0x80 || buffer[position + 1] > 0xbf ||
                    buffer[position + 2] < 0x80 || buffer[position + 2] > 0xbf ||
                    buffer[position + 3] < 0x80 || buffer[position + 3] > 0xbf)
                {
                    bytes = 0;
                    return false;
                }

                bytes = 4;
                return true;
            }

            // bytes is left unchanged on this path; IsUtf8 stops on false, so it never uses that
            // value.
            return false;
        }

        /// <summary>
        /// Each pair holds a display text and the value that GetEncoding and IsEncodingValid
        /// accept. The first entry's display text reads the configured default name from
        /// ApplicationContext, so building the list depends on that instance.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetEncodingList(bool showHL7ReaderDefaultEncoding, bool showBOMEncodings)
        {
            var encodingList = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>($"Default [{ApplicationContext.Instance.HL7ReaderDefaultEncoding.ToUpper()}]", HL7_READER_DEFAULT_ENCODING),
                new KeyValuePair<string, string>("ASCII", "us-ascii"),
                new KeyValuePair<string, string>("ISO-8859-1", "iso-8859-1"),
                new KeyValuePair<string, string>("UTF-8", UTF_8),
                new KeyValuePair<string, string>("UTF-8-BOM", UTF_8_BOM),
                new KeyValuePair<string, string>("UTF-16", "utf-16"),
                new KeyValuePair<string, string>("UTF-16-BOM", "utf-16-bom"),
                new KeyValuePair<string, string>("UTF-16-BE", "unicodeFFFE"),
                new KeyValuePair<string, string>("UTF-16-BE-BOM", "unicodeFFFE-bom"),
                new KeyValuePair<string, string>("WINDOWS-1252", WINDOWS_1252)
            };

            if (!showHL7ReaderDefaultEncoding)
            {
                // Filtering runs after the whole list is built, so the order of the remaining
                // entries is kept.
                encodingList.RemoveAll(x => x.Value == HL7_READER_DEFAULT_ENCODING);
            }

            if (!showBOMEncodings)
            {
                // Removes every value ending in "-bom", for example "utf-8-bom" and
                // "unicodeFFFE-bom".
                encodingList.RemoveAll(x => x.Value.WithBOM());
            }

            return encodingList;
        }

        #region Get and Validate Encoding

        //This method retrieves an Encoding instance using its standard encoding label, such as utf-8 utf-16be, iso8859-1, gb2312 
        //(see http://www.iana.org/assignments/character-sets) , or an encoding code page number.
        public static Encoding GetEncoding(string value, string defaultEncoding)
        {
            // A null or empty value falls back to defaultEncoding, which then goes through the
            // same two lookups.
            if (string.IsNullOrEmpty(value))
            {
                value = defaultEncoding;
            }

            // The fixed names are tried first because names such as "utf-8-bom" and
            // "unicodeFFFE-bom" are not framework encoding names.
            Encoding encoding = GetEncodingFromList(value);

            if (encoding == null)
            {
                // An unknown name is passed on to Encoding.GetEncoding, which throws
                // ArgumentException rather than returning null.
                encoding = GetCustomEncoding(value);
            }

            return encoding;
        }

        public static bool IsEncodingValid(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // The comparison is an exact, case-sensitive Equals, so "UTF-8" does not match here
            // and falls through to the framework lookup.
            if (GetEncodingList(true, true).Any(x => x.Value.Equals(value)))
            {
                return true;
            }

            Encoding encoding = null;

            try
            {
                // Any exception from the framework lookup, such as an unknown name or an
                // unsupported code page, is swallowed and counts as invalid.
                encoding = GetCustomEncoding(value);
            }
            catch
            {
            }

            return encoding != null;
        }

        // Look in the list of available encoding and try to find the encoding equal to the value
        private static Encoding GetEncodingFromList(string value)
        {
            // Only "us-ascii" is matched exactly, ignoring case; the other checks below are prefix
            // matches, so "utf-8-bom" is caught by the UTF-8 check.
            if (value.Equals("us-ascii", StringComparison.InvariantCultureIgnoreCase))
                return Encoding.ASCII;

            if (value.StartsWith(UTF_8, StringComparison.InvariantCultureIgnoreCase))
                return new UTF8Encoding(value.WithBOM());

            // "utf-16be" must be tested before "utf-16", because "utf-16" is a prefix of it and
            // would otherwise produce little-endian.
            if (value.StartsWith("utf-16be", StringComparison.InvariantCultureIgnoreCase))
                return new UnicodeEncoding(bigEndian: true, byteOrderMark: value.WithBOM());

            if (value.StartsWith("utf-16", StringComparison.InvariantCultureIgnoreCase))
                return new UnicodeEncoding(bigEndian: false, byteOrderMark: value.WithBOM());

            // "unicodeFFFE" is the list's name for big-endian UTF-16, so it builds the same
            // encoding as "utf-16be".
            if (value.StartsWith("unicodeFFFE", StringComparison.InvariantCultureIgnoreCase))
                return new UnicodeEncoding(bigEndian: true, byteOrderMark: value.WithBOM());

            return null;
        }


        private static Encoding GetCustomEncoding(string value)
        {
            // A value that yields a positive number is treated as a code page, for example "1252".
            // Anything else is looked up by name.
            int codePage = FormatUtil.TryParseInt(value, 0);

            if (codePage > 0)
            {
                return Encoding.GetEncoding(codePage);
            }

            return Encoding.GetEncoding(value);
        }
        #endregion
    }

    static class EncodingUtilExtension
    {
        /// <summary>
        /// Case-insensitive, so "UTF-8-BOM" and "utf-8-bom" both count as BOM variants.
        /// </summary>
        public static bool WithBOM(this string value)
        {
            return value.EndsWith("-bom", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
