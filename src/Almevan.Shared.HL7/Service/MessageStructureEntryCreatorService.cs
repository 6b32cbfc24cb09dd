/*
 * Parses a plain-text message structure listing into a tree of segment and segment group entries.
 * Regexes sort each line into a segment, a group "begin" line or a group "end" line.
 * ReadContentRec reads from one shared StringReader until an end line or a blank line. For each
 * begin line it recurses through GetSegmentGroupFromText, and that nested call consumes the
 * group's lines up to and including its end line. In the leading modifiers "[" marks optional and
 * "{" marks repeating, while a "deprecated" marker takes priority for usage.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    public class MessageStructureCreatorService : IMessageStructureCreatorService
    {
        /// <summary>
        /// Matches a word, one whitespace character and then lowercase "begin"; the pattern is
        /// unanchored, so it can match anywhere in the line.
        /// </summary>
        private const string SEGMENT_GROUP_BEGIN_PATTERN = @"\W*\w+\s(begin)";
        private const string SEGMENT_GROUP_END_PATTERN = @"\W*\w+\s(end)";

        public IEnumerable<IMessageStructureEntry> GetMessageStructureEntriesFromText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Empty input gives an empty list, not null.
                return new List<IMessageStructureEntry>();
            }

            using (var reader = new StringReader(text))
            {
                return ReadContentRec(reader);
            }
        }

        public SegmentGroupEntry GetSegmentGroupFromText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            
            using (var reader = new StringReader(text))
            {
                // The first line is taken as the group's own begin line; the following lines
                // become its children up to the matching end line.
                var firstLine = reader.ReadLine();
                return GetSegmentGroupFromText(firstLine, reader);
            }
        }
        
        public SegmentEntry GetSegmentFromText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // The segment id is exactly three word characters after any non-word modifiers, so "[{
            // OBX }]" gives modifiers "[{ ", id "OBX", usage O and max "*".
            var match = Regex.Match(text, @"(?<modifiers>\W*)(?<segId>\w{3})\W*(?<deprecated>[dD]eprecated)?");
            if (!match.Success)
            {
                return null;
            }
            return new SegmentEntry
            {
                Usage = GetUsageTypeFromMatch(match),
                Max = GetMaxFromMatch(match),
                SegmentId = match.Groups["segId"].Value
            };
        }

        private SegmentGroupEntry GetSegmentGroupFromText(string line, StringReader reader)
        {
            // The name group is optional, so a line without a name gives an empty
            // SegmentGroupName.
            var match = Regex.Match(line, @"(?<modifiers>\W*)(?<name>[\w\-]+)?\W+(begin|end)");
            if (!match.Success)
            {
                return null;
            }
            return new SegmentGroupEntry
            {
                SegmentGroupName = match.Groups["name"].Value,
                Usage = GetUsageTypeFromMatch(match),
                Max = GetMaxFromMatch(match),
                Children = ReadContentRec(reader)
            };
        }

        private IEnumerable<IMessageStructureEntry> ReadContentRec(StringReader reader)
        {
            var entries = new List<IMessageStructureEntry>();
            // The loop stops at an end line, which is consumed and not returned, at a blank line,
            // or at end of text. A blank line therefore also closes the current nesting level.
            for (var line = reader.ReadLine(); !string.IsNullOrEmpty(line) && !IsGroupEnding(line); line = reader.ReadLine())
            {
                // IsSegment means neither begin nor end, so the else branch only runs for begin
                // lines; a line the segment pattern cannot match adds a null entry.
                if (IsSegment(line))
                {
                    entries.Add(GetSegmentFromText(line));
                }
                else if (IsGroupBeginning(line))
                {
                    entries.Add(GetSegmentGroupFromText(line, reader));
                }
            }
            return entries;
        }

        /// <summary>
        /// "Deprecated" gives B even when brackets are present; otherwise "[" gives O and its
        /// absence gives R.
        /// </summary>
        private UsageType GetUsageTypeFromMatch(Match match)
        {
            if (match.Groups["deprecated"].Success)
            {
                return UsageType.B;
            }
            if (!match.Groups["modifiers"].Value.Contains("["))
            {
                return UsageType.R;
            }
            return UsageType.O;
        }

        /// <summary>
        /// Max is the string "1" or "*", never a number.
        /// </summary>
        private string GetMaxFromMatch(Match match)
        {
            if (!match.Groups["modifiers"].Value.Contains("{"))
            {
                return "1";
            }
            return "*";
        }

        private bool IsSegment(string line)
        {
            return !IsGroupBeginning(line) && !IsGroupEnding(line);
        }

        private bool IsGroupBeginning(string line)
        {
            return Regex.Match(line, SEGMENT_GROUP_BEGIN_PATTERN).Success;
        }

        private bool IsGroupEnding(string line)
        {
            return Regex.Match(line, SEGMENT_GROUP_END_PATTERN).Success;
        }
    }

    public class SegmentGroupEntry : IMessageStructureEntry
    {
        public string SegmentGroupName { get; set; }
        public UsageType Usage { get; set; }
        public string Max { get; set; }
        public IEnumerable<IMessageStructureEntry> Children { get; set; }
    }

    public class SegmentEntry : IMessageStructureEntry
    {
        public string SegmentId { get; set; }
        public UsageType Usage { get; set; }
        public string Max { get; set; }
    }
}
