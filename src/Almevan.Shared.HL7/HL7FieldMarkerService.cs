/*
 * Fills template text with values from an HL7 message by finding percent-delimited markers such as
 * %PID.5.1%, parsing each into segment, repetition, field, component and subcomponent numbers, and
 * asking the message for that element. Matches are collected from the original text, then each
 * marker's text is replaced in turn.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;
using System.Text.RegularExpressions;

namespace Almevan.Shared.HL7
{
    public class HL7FieldMarkerService : IHL7FieldMarkerService
    {
        /// <summary>
        /// Segment names are a letter followed by one or two letters or digits, and bracketed
        /// numbers give segment or field repetitions; for %PID.5.1%, Segment is PID, Field is 5 and
        /// Component is 1.
        /// </summary>
        public const string PATTERN_HL7_FIELD_MARKER = @"(?<Marker>%(?<Segment>[A-Z][A-Z0-9]{1,2})(?:\x5B(?<SegmentRepetition>\d+)\x5D)?(?:.(?<Field>\d+))?(?:\x5B(?<FieldRepetition>\d+)\x5D)?(?:.(?<Component>\d+))?(?:.(?<SubComponent>\d+))?%)";
        public const string PATTERN_HL7_FIELD_MARKER_GROUP_MARKER = "Marker";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_SEGMENT = "Segment";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_SEGMENT_REPETITION = "SegmentRepetition";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_FIELD = "Field";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_FIELD_REPETITION = "FieldRepetition";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_COMPONENT = "Component";
        private const string PATTERN_HL7_FIELD_MARKER_GROUP_SUB_COMPONENT = "SubComponent";

        public string ReplaceHL7FieldMarkers(string source, Message.Message message)
        {
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            foreach (Match m in Regex.Matches(source, PATTERN_HL7_FIELD_MARKER))
            {
                string segment = m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_SEGMENT].Value;
                int segmentRepetition = FormatUtil.TryParseInt(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_SEGMENT_REPETITION].Value);
                // Field, component and subcomponent pass -1 as the fallback when their groups are
                // absent, while repetitions use the other overload.
                int field = FormatUtil.TryParseInt(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_FIELD].Value, -1);
                int fieldRepetition = FormatUtil.TryParseInt(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_FIELD_REPETITION].Value);
                int component = FormatUtil.TryParseInt(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_COMPONENT].Value, -1);
                int subComponent = FormatUtil.TryParseInt(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_SUB_COMPONENT].Value, -1);
                string result = StringUtil.GetValueOrDefault(message.GetElementValue(segment, segmentRepetition, field, fieldRepetition, component, subComponent), string.Empty);
                // Replace swaps every occurrence of this marker text, so a marker repeated in the
                // source is filled on its first match and its later matches find nothing left to
                // replace.
                source = source.Replace(m.Groups[PATTERN_HL7_FIELD_MARKER_GROUP_MARKER].Value, result);
            }

            return source;
        }
    }
}
