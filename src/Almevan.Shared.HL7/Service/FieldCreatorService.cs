/*
 * Turns tab-separated text, one field per line, into FieldEntry objects. CreateFieldsFromText
 * splits the text into lines and passes each line to CreateFieldFromText, which splits it on tabs
 * and fills each FieldEntry property through a private ...IfNeeded helper. Each helper reads its
 * column index from configuration.AttributeIndexes and returns null when that index is -1.
 * Otherwise it passes the cell text and the matching configuration.DefaultValues entry to a public
 * ...FromText parser. The parsers normalise notations such as "PID-3", "0..255" or "Y", and fall
 * back to the default when the text is empty or not recognised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Service
{
    public class FieldCreatorService : IFieldsCreatorService
    {
        public IEnumerable<FieldEntry> CreateFieldsFromText(string text, FieldCreatorConfiguration configuration)
        {
            if (string.IsNullOrEmpty(text)) return new List<FieldEntry>();

            // All three line-ending styles are accepted, and RemoveEmptyEntries drops blank lines,
            // so "a\r\n\r\nb" yields two entries. A line holding only whitespace is not empty and
            // still produces an entry.
            var lines = text.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions.RemoveEmptyEntries);

            // The skip happens after blank lines are removed, so a header that follows blank lines
            // is still the line that gets dropped.
            if (configuration.SkipFirstLine)
                lines = lines.Skip(1).ToArray();

            return lines.Select(line => CreateFieldFromText(line, configuration)).ToList();
        }

        public FieldEntry CreateFieldFromText(string text, FieldCreatorConfiguration configuration)
        {
            if (string.IsNullOrEmpty(text))
                return null;

            // StringSplitOptions.None keeps empty cells so that configured column indexes stay
            // aligned. For example, "3\t\tST" puts "ST" at index 2 and an empty string at index 1,
            // which the parser then replaces with its default.
            var attributes = text.Split(new[] {"\t"}, StringSplitOptions.None);

            return new FieldEntry
            {
                Position = GetPositionIfNeeded(configuration, attributes),
                Length = GetLengthIfNeeded(configuration, attributes),
                DataType = GetDataTypeIfNeeded(configuration, attributes),
                Usage = GetUsageIfNeeded(configuration, attributes),
                Max = GetMaxIfNeeded(configuration, attributes),
                TableId = GetTableIdIfNeeded(configuration, attributes),
                Name = GetNameIfNeeded(configuration, attributes),
                Description = GetDescriptionIfNeeded(configuration, attributes)
            };
        }

        /// <summary>
        /// Plain integers are re-rendered, so "03" becomes "3". Otherwise the text must be a word
        /// prefix, one '-', '_' or '.', and digits, and those digits are kept as written, so
        /// "PID-03" gives "03". Anything else, such as "A.B.3", returns the default.
        /// </summary>
        public string GetPositionFromText(string text, string defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            if (int.TryParse(text, out var position))
                return position.ToString();

            // will match things like "PID-3", "PID_3" or "PID.3"
            var match = Regex.Match(text, @"^(?:\w*)(?:-|_|\.)(?<pos>\d+)$");

            if (match.Success)
                return match.Groups["pos"].Value;

            return defaultValue;
        }

        /// <summary>
        /// Integers are returned as they are. Otherwise the first digits-dots-digits run anywhere
        /// in the text supplies the number after the dots, so "1.5" gives 5 and "len 0..255" gives
        /// 255. Anything else returns the default.
        /// </summary>
        public int GetLengthFromText(string text, int defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            if (int.TryParse(text, out var length))
                return length;

            //"1.5" (basically if it contains a dot.)
            var match = new Regex(@"(\d+)(\.+)(?<max>\d+)").Match(text);

            if (match.Success)
                return int.Parse(match.Groups["max"].Value);

            return defaultValue;
        }

        public string GetDataTypeFromText(string text, string defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            return text;
        }

        /// <summary>
        /// Empty text returns defaultValue here. Any other text is passed, together with
        /// defaultValue, to EnumUtil.TryParse.
        /// </summary>
        public UsageType GetUsageTypeFromText(string text, UsageType defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            return EnumUtil.TryParse(text, defaultValue);
        }

        public string GetMaxFromText(string text, string defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            // Trimming first lets " y " and " 5 " match the checks below.
            text = text.Trim();

            // "Y" in any letter case maps to "*".
            if (text.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
                return "*";

            // A bare zero is raised to one, so "0" gives "1" while "7" gives "7".
            if (int.TryParse(text, out var max))
                return ValueIsZero(max) ? "1" : max.ToString();

            /* will match things like:
             * "1..1"
             * "0..1" (basically if it contains a dot.)
             * "0..255"
             * "[1..1]" (with parenthesis)
             * "[0..255]"
             * etc..
            */
            var match = new Regex(@"\[?(\d+)(\.+)(?<max>\*|\d+)\]?").Match(text);

            // The max group is the part after the dots: "[0..255]" gives "255", "1..*" gives "*",
            // and "0..0" gives "1" through the zero check. The pattern is unanchored, so
            // surrounding text is ignored.
            if (match.Success)
            {
                if (int.TryParse(match.Groups["max"].Value, out var parsedMax) && ValueIsZero(parsedMax))
                    return "1";

                return match.Groups["max"].Value.ToString();
            }

            return defaultValue;
        }

        public string GetTableIdFromText(string text, string defaultValue)
        {
            // Numeric text is zero-padded to at least four digits, so "5" gives "0005" and "12345"
            // stays "12345". Null, empty or non-numeric text makes int.TryParse return false, and
            // the default is returned.
            if (int.TryParse(text, out var parsed)) return parsed.ToString("D4");

            return defaultValue;
        }

        public string GetNameFromText(string text, string defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            // Unlike GetDataTypeFromText, names and descriptions are trimmed of surrounding
            // whitespace.
            text = text.Trim();
            return text;
        }

        public string GetDescriptionFromText(string text, string defaultValue)
        {
            if (string.IsNullOrEmpty(text))
                return defaultValue;

            text = text.Trim();
            return text;
        }

        private bool ValueIsZero(int value)
        {
            return value == 0;
        }

        /// <summary>
        /// An unmapped column gives null, not the default. A mapped index past the end of the row
        /// makes ElementAtOrDefault yield null, so the parser then returns the configured default.
        /// The other ...IfNeeded helpers follow the same pattern.
        /// </summary>
        private string GetPositionIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Position)) return null;

            return GetPositionFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Position),
                configuration.DefaultValues.Position);
        }

        /// <summary>
        /// The result is nullable so that an unmapped column can be told apart from a parsed or
        /// default length.
        /// </summary>
        private int? GetLengthIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Length)) return null;

            return GetLengthFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Length),
                configuration.DefaultValues.Length);
        }

        private string GetDataTypeIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.DataType)) return null;

            return GetDataTypeFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.DataType),
                configuration.DefaultValues.DataType);
        }

        private UsageType? GetUsageIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Usage)) return null;

            return GetUsageTypeFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Usage),
                configuration.DefaultValues.Usage);
        }

        private string GetMaxIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Max)) return null;

            return GetMaxFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Max),
                configuration.DefaultValues.Max);
        }

        private string GetTableIdIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.TableId)) return null;

            return GetTableIdFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.TableId),
                configuration.DefaultValues.TableId);
        }

        private string GetNameIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Name)) return null;

            return GetNameFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Name),
                configuration.DefaultValues.Name);
        }

        private string GetDescriptionIfNeeded(FieldCreatorConfiguration configuration, string[] attributes)
        {
            if (!ShouldGetAttributeValue(configuration.AttributeIndexes.Description)) return null;

            return GetDescriptionFromText(attributes.ElementAtOrDefault(configuration.AttributeIndexes.Description),
                configuration.DefaultValues.Description);
        }

        /// <summary>
        /// -1 marks a column that is not read. Any other index is attempted, including one beyond
        /// the row.
        /// </summary>
        private bool ShouldGetAttributeValue(int attributeIndex)
        {
            return attributeIndex != -1;
        }
    }

    /// <summary>
    /// Holds one parsed row. A null property means its column index was -1, while a mapped column
    /// that is empty or missing from the row carries the configured default.
    /// </summary>
    public class FieldEntry
    {
        public string Position { get; set; }
        public int? Length { get; set; }
        public string DataType { get; set; }
        public UsageType? Usage { get; set; }
        public string Max { get; set; }
        public string TableId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
