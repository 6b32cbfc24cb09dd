/*
 * Lays out two parsed HL7 messages side by side for a comparison view, either as flat lists of
 * typed text parts or as parallel node trees. Both public WriteMessages overloads walk the two
 * segment lists with separate cursors and a shared row counter. When the segments at the cursors
 * match by name and emptiness they share a row; otherwise GetSideToWrite picks one side and the
 * other is padded, with an end-of-line part in the text form or a placeholder tree from the
 * CreateEmpty*Nodes helpers in the node form. WriteSegment renders one segment, switching the part
 * type between Identical and Different as the HL7MessageDifference checks report segment, field,
 * component or subcomponent differences. ChangePartType flushes the buffered text as a part each
 * time that type changes.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Almevan.Shared.HL7
{
    // Helper class to merge two messages in preparation for comparison outputs.
    public class HL7MessageComparatorWriter
    {
        #region Methods

        // Write side-by-side outputs for a comparison.
        public static void WriteMessages(
            Message.Message message1,
            Message.Message message2,
            List<HL7MessageDifference> differences,
            List<StringPart> messageParts1,
            List<StringPart> messageParts2)
        {
            // Write messages without applying any difference when there are no differences
            if ((differences == null || differences.Count == 0) && (message1 != null || message2 != null))
            {
                if (message1 != null)
                {
                    // Each message is rendered on its own with no row alignment, since there is
                    // nothing to pad; the result is appended to the caller's list rather than
                    // replacing its contents.
                    List<StringPart> messageParts = HL7MessageWriter.WriteHL7MessageWithSpecialPart(message1, new HashSet<string>(), new List<object>());
                    // Drops one trailing end-of-line from the last part so the text does not end
                    // in an empty line, matching the aligned path where the final row carries no
                    // terminator.
                    RemoveLastPartEndOfLineDelimiter(messageParts);
                    messageParts1.AddRange(messageParts);
                }
                if (message2 != null)
                {
                    List<StringPart> messageParts = HL7MessageWriter.WriteHL7MessageWithSpecialPart(message2, new HashSet<string>(), new List<object>());
                    RemoveLastPartEndOfLineDelimiter(messageParts);
                    messageParts2.AddRange(messageParts);
                }
                return;
            }

            // Reached only when differences is non-empty or both messages are null; if either
            // message or its segment list is null here, neither output list is touched.
            if (message1 != null && message1.Segments != null && message2 != null && message2.Segments != null && differences != null)
            {
                string fieldDelimiter = message1.FieldDelimiter;
                if (string.IsNullOrEmpty(message1.FieldDelimiter))
                    fieldDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultFieldDelimiter));
                string encoding = message1.CharacterEncoding;
                char componentDelimiter = encoding.Length > 0 ? encoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultComponentDelimiter))[0];
                char repeatDelimiter = encoding.Length > 1 ? encoding[1] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultRepeatDelimiter))[0];
                char escapeDelimiter = encoding.Length > 2 ? encoding[2] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultEscapeDelimiter))[0];
                char subComponentDelimiter = encoding.Length > 3 ? encoding[3] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultSubComponentDelimiter))[0];
                // Padding rows for message1 use its own end-of-line, falling back to a carriage
                // return when none was recorded.
                string endOfLineDelimiter = !string.IsNullOrEmpty(message1.EndOfLineDelimiter) ? message1.EndOfLineDelimiter : "\r";

                fieldDelimiter = message2.FieldDelimiter;
                if (string.IsNullOrEmpty(message2.FieldDelimiter))
                    fieldDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultFieldDelimiter));
                encoding = message2.CharacterEncoding;
                componentDelimiter = encoding.Length > 0 ? encoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultComponentDelimiter))[0];
                repeatDelimiter = encoding.Length > 1 ? encoding[1] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultRepeatDelimiter))[0];
                escapeDelimiter = encoding.Length > 2 ? encoding[2] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultEscapeDelimiter))[0];
                subComponentDelimiter = encoding.Length > 3 ? encoding[3] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultSubComponentDelimiter))[0];
                // Kept apart from message1's value so each output pads its blank rows with its own
                // message's terminator.
                string otherEndOfLineDelimiter = !string.IsNullOrEmpty(message2.EndOfLineDelimiter) ? message2.EndOfLineDelimiter : "\r";

                // Advance through segments in each message
                int segmentCount = Math.Max(message1.Segments.Count, message2.Segments.Count);
                // index1 and index2 are cursors into each message's segment list and advance
                // independently; segmentIndex counts output rows and is shared by both sides, so
                // WriteSegment receives the row number, not a segment position.
                int index1 = 0, index2 = 0;
                int segmentIndex = 0;

                // Used to check if we can have a chance of skipping segments that are inserted/removed in other messages.
                string previousSegmentName1 = string.Empty;
                // The last segment name actually written on each side; GetSideToWrite uses them to
                // keep a run of same-named segments on one side together before switching.
                string previousSegmentName2 = string.Empty;

                // Once a side's cursor has reached its last segment these stay true, even on rows
                // where that segment is skipped.
                bool writingLastSegment1 = false;
                bool writingLastSegment2 = false;

                // Every pass writes at least one side, so at least one cursor always advances and
                // the loop ends after at most the sum of both segment counts; the null check below
                // stops it once both lists are exhausted.
                while (index1 < segmentCount || index2 < segmentCount)
                {
                    Segment segment1 = message1.Segments.Count > index1 ? message1.Segments[index1] : null;
                    Segment segment2 = message2.Segments.Count > index2 ? message2.Segments[index2] : null;
                    if (segment1 == null && segment2 == null)
                        break;
                    bool addSegment1 = false;
                    bool addSegment2 = false;
                    // Segments with the same name and the same emptiness are treated as
                    // counterparts and written on the same row; any other pair goes to
                    // GetSideToWrite.
                    if (segment1 != null && segment2 != null && segment1.Name == segment2.Name && segment1.IsEmpty == segment2.IsEmpty)
                    {
                        addSegment1 = true;
                        addSegment2 = true;
                    }

                    // Determine where to write the segment,
                    // if message1 has a segment with a field presence difference or already written previous message1 segment
                    // or when the segment is a removed or added segment
                    else
                    {
                        // Exactly one side is chosen, so the other side is padded on this row and
                        // its current segment is tried again on the next pass.
                        HL7MessageDifferenceSide side = GetSideToWrite(segment1, segment2, differences, previousSegmentName1, previousSegmentName2);
                        addSegment1 = side == HL7MessageDifferenceSide.Message1;
                        addSegment2 = side == HL7MessageDifferenceSide.Message2;
                    }

                    // Example: message1 has MSH, PID and message2 has MSH, PID, OBX. Row 0 writes
                    // both MSH lines with an end-of-line; row 1 sets writingLastSegment1 but not
                    // 2, so both PID lines still get one; row 2 has only OBX, both flags are now
                    // true, so OBX gets no terminator and message1 gets no padding part.
                    writingLastSegment1 = writingLastSegment1 || (segment1 != null && message1.Segments.IndexOf(segment1) == message1.Segments.Count - 1);
                    writingLastSegment2 = writingLastSegment2 || (segment2 != null && message2.Segments.IndexOf(segment2) == message2.Segments.Count - 1);
                    // Once both flags are set, written segments get no end-of-line and a skipped
                    // side gets no padding part at all.
                    bool endOfLineNeeded = !writingLastSegment1 || !writingLastSegment2;

                    // A skipped side receives only an Identical end-of-line part, which shows as a
                    // blank line opposite the other side's segment.
                    if (addSegment1)
                    {
                        // Write first message segment
                        List<StringPart> segmentParts = WriteSegment(message1, segment1, null, segmentIndex, differences, HL7MessageDifferenceSide.Message1, endOfLineNeeded, null);
                        messageParts1.AddRange(segmentParts);
                        previousSegmentName1 = segment1.Name;
                        index1++;
                    }
                    else
                    {
                        // Write an empty segment in the first message.
                        if (endOfLineNeeded)
                            messageParts1.Add(new StringPart(endOfLineDelimiter, StringPartType.Identical));
                    }
                    if (addSegment2)
                    {
                        // Write second message segment
                        List<StringPart> segmentParts = WriteSegment(message2, segment2, null, segmentIndex, differences, HL7MessageDifferenceSide.Message2, endOfLineNeeded, null);
                        messageParts2.AddRange(segmentParts);
                        previousSegmentName2 = segment2.Name;
                        index2++;
                    }
                    else
                    {
                        // Write an empty segment in the second message.
                        if (endOfLineNeeded)
                            messageParts2.Add(new StringPart(otherEndOfLineDelimiter, StringPartType.Identical));
                    }
                    // The row counter advances once per pass whether one or both sides were
                    // written.
                    segmentIndex++;
                }
            }
        }

        /// <summary>
        /// Node-tree form of the comparison: each pass adds exactly one node to each list, either a
        /// rendered segment or a placeholder, so both lists always end with the same length and
        /// node N of each list belongs to row N.
        /// </summary>
        public static void WriteMessages(
            Message.Message message1,
            Message.Message message2,
            List<HL7MessageDifference> differences,
            out List<BaseNode> messageNodes1, out List<BaseNode> messageNodes2)
        {
            // Both lists are created before any check, so callers get empty lists rather than null
            // when nothing is compared.
            messageNodes1 = new List<BaseNode>();
            messageNodes2 = new List<BaseNode>();
            // Unlike the text overload, an empty differences list is not special-cased, and one
            // message may be null; that side is then filled entirely with placeholder nodes built
            // from the other message.
            if (differences != null && ((message1 != null && message1.Segments != null) || (message2 != null && message2.Segments != null)))
            {
                // Advance through segments in each message

                int segmentCount = Math.Max(message1 != null ? message1.Segments.Count : 0, message2 != null ? message2.Segments.Count : 0);
                int index1 = 0, index2 = 0;
                int segmentIndex = 0;

                // Used to check if we can have a chance of skipping segments that are inserted/removed in other messages.
                string previousSegmentName1 = string.Empty;
                string previousSegmentName2 = string.Empty;

                while (index1 < segmentCount || index2 < segmentCount)
                {
                    Segment segment1 = message1 != null && message1.Segments.Count > index1 ? message1.Segments[index1] : null;
                    Segment segment2 = message2 != null && message2.Segments.Count > index2 ? message2.Segments[index2] : null;
                    if (segment1 == null && segment2 == null)
                        break;
                    bool addSegment1 = false;
                    bool addSegment2 = false;
                    if (segment1 != null && segment2 != null && segment1.Name == segment2.Name && segment1.IsEmpty == segment2.IsEmpty)
                    {
                        addSegment1 = true;
                        addSegment2 = true;
                    }
                    // Determine where to write the segment,
                    // if message1 has a segment with a field presence difference or already written previous message1 segment
                    // or when the segment is a removed or added segment
                    else
                    {
                        HL7MessageDifferenceSide side = GetSideToWrite(segment1, segment2, differences, previousSegmentName1, previousSegmentName2);
                        addSegment1 = side == HL7MessageDifferenceSide.Message1;
                        addSegment2 = side == HL7MessageDifferenceSide.Message2;
                    }

                    // When this side is skipped, the other side's segment is non-null, because a
                    // side is skipped only when GetSideToWrite picks the other one, and it returns
                    // Message2 for a missing segment1 and Message1 for a missing segment2.
                    if (addSegment1)
                    {
                        // Write first message segment
                        BaseNode segmentNode = new BaseNode();
                        // The counterpart segment is passed so fields, repetitions, components and
                        // subcomponents present only on the other side get placeholder nodes at
                        // matching positions; no end-of-line is written, and the returned parts
                        // still end up in the node's tag.
                        WriteSegment(message1, segment1, segment2, segmentIndex, differences, HL7MessageDifferenceSide.Message1, false, segmentNode);
                        messageNodes1.Add(segmentNode);
                        previousSegmentName1 = segment1.Name;
                        index1++;
                    }
                    else
                    {
                        // Write an empty segment in the first message.
                        messageNodes1.Add(CreateEmptySegmentNodes(segment2, segmentIndex));
                    }
                    if (addSegment2)
                    {
                        // Write second message segment
                        BaseNode segmentNode = new BaseNode();
                        WriteSegment(message2, segment2, segment1, segmentIndex, differences, HL7MessageDifferenceSide.Message2, false, segmentNode);
                        messageNodes2.Add(segmentNode);
                        previousSegmentName2 = segment2.Name;
                        index2++;
                    }
                    else
                    {
                        // Write an empty segment in the second message.
                        messageNodes2.Add(CreateEmptySegmentNodes(segment1, segmentIndex));
                    }
                    segmentIndex++;
                }
            }
        }

        // Helper method to ensure we prevent carriage returns and new lines at the end of the message parts list.
        public static void RemoveLastPartEndOfLineDelimiter(List<StringPart> messageParts)
        {
            // Works on the final part only and changes its Text in place; a null or empty list, a
            // null last part or empty text leave everything as is.
            StringPart lastPart = messageParts?.LastOrDefault();
            if (lastPart != null && !string.IsNullOrEmpty(lastPart.Text))
            {
                // Remove the last end of line delimiter characters, if any, that we added by default.
                if (lastPart.Text.EndsWith("\r\n"))
                {
                    // A carriage return plus line feed pair is removed as one unit, so a last part
                    // ending in both loses two characters.
                    lastPart.Text = lastPart.Text.Substring(0, lastPart.Text.Length - 2);
                }
                else if (lastPart.Text.EndsWith("\n") || lastPart.Text.EndsWith("\r"))
                {
                    // Only one character is removed, so text ending in two carriage returns keeps
                    // one.
                    lastPart.Text = lastPart.Text.Substring(0, lastPart.Text.Length - 1);
                }
            }
        }

        /// <summary>
        /// Decides which single side to write when the two current segments are not counterparts. A
        /// missing segment always yields the other side; otherwise field-presence differences
        /// attached to each segment drive the choice, and with none on either side message1's
        /// segment is written alone, leaving message2's for the next row.
        /// </summary>
        private static HL7MessageDifferenceSide GetSideToWrite(Segment segment1, Segment segment2, List<HL7MessageDifference> differences, string previousSegmentName1, string previousSegmentName2)
        {
            if (segment1 == null)
                return HL7MessageDifferenceSide.Message2;
            if (segment2 == null)
                return HL7MessageDifferenceSide.Message1;
            // Only FieldPresence differences on the matching side are looked up for each segment.
            HL7MessageDifference diff1 = HL7MessageDifference.GetDifference(differences, segment1, new HashSet<HL7MessageDifferenceType>() { HL7MessageDifferenceType.FieldPresence }, HL7MessageDifferenceSide.Message1);
            HL7MessageDifference diff2 = HL7MessageDifference.GetDifference(differences, segment2, new HashSet<HL7MessageDifferenceType>() { HL7MessageDifferenceType.FieldPresence }, HL7MessageDifferenceSide.Message2);
            if (diff1 != null && diff2 != null)
            {
                // When both segments carry such a difference, a side whose previously written
                // segment had the same name is continued first, so repeated segments stay on
                // consecutive rows of that side.
                if (previousSegmentName1 == segment1.Name)
                    return HL7MessageDifferenceSide.Message1;
                if (previousSegmentName2 == segment2.Name)
                    return HL7MessageDifferenceSide.Message2;

                // Check if we can wait for segment in message1 before to write it.
                var segmentNameIndex = new SegmentNameIndex(segment1.Name);
                // Otherwise the position SegmentNameIndex reports for segment2's name relative to
                // segment1's name decides: Follow or DirectlyFollow writes message2, Precede or
                // DirectlyPrecede writes message1, and any other position falls through to the
                // checks below.
                SegmentNameIndexPosition position = segmentNameIndex.GetSegmentPosition(segment2.Name);
                if (position == SegmentNameIndexPosition.DirectlyFollow || position == SegmentNameIndexPosition.Follow)
                    return HL7MessageDifferenceSide.Message2;
                if (position == SegmentNameIndexPosition.DirectlyPrecede || position == SegmentNameIndexPosition.Precede)
                    return HL7MessageDifferenceSide.Message1;
            }
            // With a difference on only one side, or no order found, the side whose segment has
            // the field-presence difference is written; message1 wins when both have one.
            if (diff1 != null && diff1.Type == HL7MessageDifferenceType.FieldPresence)
                return HL7MessageDifferenceSide.Message1;
            if (diff2 != null && diff2.Type == HL7MessageDifferenceType.FieldPresence)
                return HL7MessageDifferenceSide.Message2;
            return HL7MessageDifferenceSide.Message1;
        }

        /// <summary>
        /// Builds a placeholder segment node from the other message's segment, using field index -1
        /// for a segment-level tag as WriteSegment does, plus one empty field node per entry of its
        /// Fields list, indexed by list position.
        /// </summary>
        private static BaseNode CreateEmptySegmentNodes(Segment otherSegment, int segmentIndex)
        {
            BaseNode node = new BaseNode { Tag = new MessageDefinitionTreeTag(otherSegment.Name, segmentIndex, -1, false) };
            if (otherSegment != null && otherSegment.Fields != null)
            {
                for (int fieldIndex = 0; fieldIndex < otherSegment.Fields.Count; fieldIndex++)
                {
                    node.Nodes.Add(CreateEmptyFieldNodes(otherSegment.Fields[fieldIndex], segmentIndex, fieldIndex));
                }
            }
            return node;
        }

        private static BaseNode CreateEmptyFieldNodes(Field otherField, int segmentIndex, int fieldIndex)
        {
            // Placeholder for a field that exists only on the other side; component children are
            // added only when that field has them, and no field of this side is passed, so every
            // component placeholder stays empty.
            BaseNode node = new BaseNode { Tag = new MessageDefinitionTreeTag(otherField.Name, segmentIndex, fieldIndex, false) };
            if (otherField != null && otherField.HasChildren)
            {
                for (int componentIndex = 0; componentIndex < otherField.Components.Count; componentIndex++)
                {
                    node.Nodes.Add(CreateEmptyComponentNodes(null, otherField.Components[componentIndex], segmentIndex, fieldIndex, componentIndex));
                }
            }
            return node;
        }

        /// <summary>
        /// Placeholder for a component that exists only on the other side; when a field with a
        /// value is given and this is component 0, that field's own value is shown under the
        /// placeholder so the two sides can still be compared.
        /// </summary>
        private static BaseNode CreateEmptyComponentNodes(Field field, Component otherComponent, int segmentIndex, int fieldIndex, int componentIndex)
        {
            // With no other component a bare node without a tag is returned.
            BaseNode node = new BaseNode();
            if (otherComponent != null)
            {
                if (componentIndex == 0 && field != null && !string.IsNullOrEmpty(field.Value))
                {
                    // The part is Identical when StringUtil.Compare reports the field value equal
                    // to the other component's value, otherwise Different; a plain field holding
                    // the same text as the other side's first component therefore shows no
                    // highlight.
                    StringPartType compareStringPartType = StringUtil.Compare(field.Value, otherComponent.Value)
                        ? StringPartType.Identical
                        : StringPartType.Different;

                    // When the other component has subcomponents, the same part is also passed as
                    // the tag's second part list.
                    node = new BaseNode
                    {
                        Tag = new MessageDefinitionTreeTag(otherComponent.Name,
                                                           segmentIndex, fieldIndex,
                                                           new List<StringPart> { new StringPart(field.Value, compareStringPartType) },
                                                           otherComponent.HasChildren
                                                               ? new List<StringPart> { new StringPart(field.Value, compareStringPartType) }
                                                               : null, field)
                    };
                }
                else
                {
                    node = new BaseNode { Tag = new MessageDefinitionTreeTag(otherComponent.Name, segmentIndex, fieldIndex, false) };
                }
                // Subcomponent placeholders mirror the other component's subcomponent list one for
                // one.
                if (otherComponent.HasChildren)
                {
                    for (int subComponentIndex = 0; subComponentIndex < otherComponent.SubComponents.Count; subComponentIndex++)
                    {
                        SubComponent subComponent = otherComponent.SubComponents[subComponentIndex];
                        // The field value is likewise placed under the first subcomponent of the
                        // first component and compared with that subcomponent's value; every other
                        // subcomponent gets an empty tag.
                        if (componentIndex == 0 && subComponentIndex == 0 && field != null && !string.IsNullOrEmpty(field.Value))
                        {
                            StringPartType compareStringPartType = StringUtil.Compare(field.Value, subComponent.Value)
                                ? StringPartType.Identical
                                : StringPartType.Different;
                            node.Nodes.Add(new BaseNode { Tag = new MessageDefinitionTreeTag(subComponent.Name, segmentIndex, fieldIndex, new List<StringPart> { new StringPart(field.Value, compareStringPartType) }, null, field) });
                        }
                        else
                        {
                            node.Nodes.Add(new BaseNode { Tag = new MessageDefinitionTreeTag(subComponent.Name, segmentIndex, fieldIndex, false) });
                        }
                    }
                }
            }
            return node;
        }

        /// <summary>
        /// Renders one segment into typed text parts and, when segmentNode is given, fills it with
        /// field, component and subcomponent nodes. Text is buffered in sb while the type stays the
        /// same; at each switch between Identical and Different the buffer is flushed as a part
        /// with the old type, so the returned list alternates types along the rendered line.
        /// </summary>
        private static List<StringPart> WriteSegment(Message.Message message, Segment segment, Segment otherSegment, int segmentIndex,
            List<HL7MessageDifference> differences, HL7MessageDifferenceSide side, bool writeEndOfLine, BaseNode segmentNode)
        {
            List<StringPart> segmentParts = new List<StringPart>();

            // Node mode also widens every loop to the other segment's counts; the text overload
            // passes a null otherSegment, so only this segment's own items are visited there.
            bool writingNodes = (segmentNode != null);
            // Differences for this segment on this side are fetched once and reused by every
            // segment, field, component and subcomponent check below.
            List<HL7MessageDifference> diffs = HL7MessageDifference.GetDifferenceForSegment(differences, segment, side);

            // Type of the text currently buffered in sb; it sets the type of the part produced at
            // the next flush.
            StringPartType currentCompareStringPartType = StringPartType.Identical;
            var sb = new StringBuilder();
            string messageEndOfLineDelimiter = message.GetSpecifiedEOLDelimiterOrDefault();
            // A segment with a stored raw value is copied as one piece, so it gets no field-level
            // highlighting and no child nodes.
            if (segment.Value != null)
            {
                sb.Append(segment.Value);
            }
            else
            {
                // Delimiters come from the message's own field delimiter and encoding characters
                // by position, with resource defaults for any that are missing; an encoding string
                // of length 2 supplies component and repeat and takes escape and subcomponent from
                // the defaults.
                char fieldDelimiter = string.IsNullOrEmpty(message.FieldDelimiter) ? ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultFieldDelimiter))[0] : message.FieldDelimiter[0];
                string encoding = message.CharacterEncoding;
                char componentDelimiter = encoding.Length > 0 ? encoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultComponentDelimiter))[0];
                char repeatDelimiter = encoding.Length > 1 ? encoding[1] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultRepeatDelimiter))[0];
                char escapeDelimiter = encoding.Length > 2 ? encoding[2] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultEscapeDelimiter))[0];
                char subComponentDelimiter = encoding.Length > 3 ? encoding[3] : ResourceUtil.GetResource(Resource.ResourceManager, nameof(Resource.defDefaultSubComponentDelimiter))[0];

                // A flagged segment name becomes its own Different part straight away; sb is still
                // empty here, so nothing else is flushed, and the fields start again as Identical.
                if (HL7MessageDifference.IsSegmentDifferent(diffs, segment, side))
                {
                    segmentParts.Add(new StringPart(segment.Name, StringPartType.Different));
                    currentCompareStringPartType = StringPartType.Identical;
                }
                else
                {
                    sb.Append(segment.Name);
                }

                if (segment.Fields != null)
                {
                    string lastFieldName = string.Empty;
                    // Fields are visited by number up to the highest field id of this segment, or
                    // of either segment in node mode; names are 1-based, so fieldId 0 looks up
                    // NAME.1.
                    int fieldLength = Math.Max(segment.GetMaxFieldId(), writingNodes && otherSegment != null ? otherSegment.GetMaxFieldId() : 0);
                    int currentFieldIndex = 0;
                    for (int fieldId = 0; fieldId < fieldLength; fieldId++)
                    {
                        // Example: for a PID segment, fieldId 2 gives the name PID.3, and GetField
                        // returns every repetition recorded under that name.
                        string fieldName = $"{segment.Name}.{fieldId + 1}";
                        List<Field> fields = segment.GetField(fieldName);
                        List<Field> otherFields = writingNodes && otherSegment != null ? otherSegment.GetField(fieldName) : null;

                        // Repetitions are walked up to the larger count of the two sides so
                        // placeholder nodes exist for repetitions only the other side has.
                        int fieldCount = Math.Max(fields != null ? fields.Count : 0, otherFields != null ? otherFields.Count : 0);
                        for (int fieldInstanceIndex = 0; fieldInstanceIndex < fieldCount; fieldInstanceIndex++)
                        {
                            Field field = fields != null && fields.Count > fieldInstanceIndex ? fields[fieldInstanceIndex] : null;
                            Field otherField = otherFields != null && otherFields.Count > fieldInstanceIndex ? otherFields[fieldInstanceIndex] : null;

                            if (field != null)
                            {
                                // A Different run left over from the previous field is closed
                                // before the next delimiter, so the delimiter itself is not
                                // highlighted.
                                switch (currentCompareStringPartType)
                                {
                                    case StringPartType.None:
                                        break;
                                    case StringPartType.Identical:
                                        break;
                                    default:
                                        ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                        currentCompareStringPartType = StringPartType.Identical;
                                        break;
                                }
                                // The first two fields of the first segment hold the delimiters
                                // themselves and get no separator; any other field is preceded by
                                // the field delimiter, or by the repeat delimiter when it repeats
                                // the previous field name, such as a second PID.3 repetition.
                                if (fieldName != HL7MessageWriter.FIRST_SEGMENT_FIRST_FIELD_NAME && fieldName != HL7MessageWriter.FIRST_SEGMENT_SECOND_FIELD_NAME)
                                    sb.Append(lastFieldName != fieldName ? fieldDelimiter : repeatDelimiter);
                                lastFieldName = fieldName;

                                // For a flagged field, text so far is flushed under the current
                                // type and the field's own text starts a Different run; the
                                // delimiter written before it stays in the previous run.
                                if (HL7MessageDifference.IsFieldDifferent(diffs, field, side))
                                {
                                    ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                    currentCompareStringPartType = StringPartType.Different;
                                }

                                // The text written is the field delimiter in use, not the stored
                                // field value.
                                if (fieldName == HL7MessageWriter.FIRST_SEGMENT_FIRST_FIELD_NAME)
                                {
                                    string value = fieldDelimiter.ToString();
                                    sb.Append(value);
                                    if (writingNodes)
                                    {
                                        BaseNode child = new BaseNode();
                                        child.Tag = new MessageDefinitionTreeTag(fieldName, segmentIndex, currentFieldIndex, new List<StringPart> { new StringPart(value, currentCompareStringPartType) }, null, field);
                                        segmentNode.AddChild(child);
                                    }
                                }
                                else if (fieldName == HL7MessageWriter.FIRST_SEGMENT_SECOND_FIELD_NAME)
                                {
                                    // Encoding characters are rebuilt in the order component,
                                    // repeat, escape, subcomponent from the resolved delimiters.
                                    string value = componentDelimiter.ToString() + repeatDelimiter + escapeDelimiter + subComponentDelimiter;
                                    sb.Append(value);
                                    if (writingNodes)
                                    {
                                        BaseNode child = new BaseNode();
                                        child.Tag = new MessageDefinitionTreeTag(fieldName, segmentIndex, currentFieldIndex, new List<StringPart> { new StringPart(value, currentCompareStringPartType) }, null, field);
                                        segmentNode.AddChild(child);
                                    }
                                }
                                else
                                {
                                    // The field node is always created so component nodes have a
                                    // parent, but it is attached to the segment node only in node
                                    // mode.
                                    BaseNode fieldNode = new BaseNode();
                                    if (writingNodes)
                                    {
                                        segmentNode.AddChild(fieldNode);
                                    }

                                    List<StringPart> fieldGlobalParts = null;
                                    List<StringPart> fieldParts = null;
                                    // The component loop runs to the larger of both sides'
                                    // component counts; a field without components counts as zero.
                                    int componentSize = Math.Max(field.HasChildren ? field.Components.Count : 0, otherField != null && otherField.HasChildren ? otherField.Components.Count : 0);

                                    // A plain field contributes its value directly and gets a
                                    // single own part; if the other side has components, the loop
                                    // below still runs to add placeholders.
                                    if (!field.HasChildren)
                                    {
                                        sb.Append(field.Value);
                                        fieldParts = new List<StringPart> { new StringPart(field.Value, currentCompareStringPartType) };
                                    }
                                    if (componentSize > 0)
                                    {
                                        StringBuilder sb2 = new StringBuilder();
                                        // sb2 collects this field's text alone, in step with sb,
                                        // and is flushed at the same points so the field's part
                                        // list splits where the segment's does; a plain field's
                                        // list starts with its own value.
                                        List<StringPart> fieldGlobalParts2 = field.HasChildren ? new List<StringPart>() : new List<StringPart> { new StringPart(field.Value, currentCompareStringPartType) };
                                        for (int componentIndex = 0; componentIndex < componentSize; componentIndex++)
                                        {
                                            Component component = field.HasChildren && field.Components.Count > componentIndex ? field.Components[componentIndex] : null;
                                            Component otherComponent = otherField != null && otherField.HasChildren && otherField.Components.Count > componentIndex ? otherField.Components[componentIndex] : null;

                                            if (component != null)
                                            {
                                                // Ends a Different run from an earlier component
                                                // unless the whole field is flagged, in which case
                                                // the field stays one Different run.
                                                if (!HL7MessageDifference.IsFieldDifferent(diffs, field, side) && currentCompareStringPartType != StringPartType.None && currentCompareStringPartType != StringPartType.Identical)
                                                {
                                                    ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                                    ChangePartType(fieldGlobalParts2, currentCompareStringPartType, ref sb2);
                                                    currentCompareStringPartType = StringPartType.Identical;
                                                }
                                                // Component delimiters go between components only,
                                                // into both the segment and field buffers.
                                                if (componentIndex > 0)
                                                {
                                                    sb.Append(componentDelimiter);
                                                    sb2.Append(componentDelimiter);
                                                }

                                                // A flagged component opens its own Different run
                                                // only when the field is not already flagged.
                                                if (HL7MessageDifference.IsComponentDifferent(diffs, component, side) && !HL7MessageDifference.IsFieldDifferent(diffs, field, side))
                                                {
                                                    ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                                    ChangePartType(fieldGlobalParts2, currentCompareStringPartType, ref sb2);
                                                    currentCompareStringPartType = StringPartType.Different;
                                                }

                                                // The component node is added to the field node now,
                                                // but its tag is set only after the subcomponents
                                                // are processed.
                                                BaseNode componentNode = new BaseNode();
                                                fieldNode.Nodes.Add(componentNode);
                                                List<StringPart> subGlobalParts = null;
                                                List<StringPart> subParts = null;
                                                int subComponentSize = Math.Max(component.HasChildren ? component.SubComponents.Count : 0, otherComponent != null && otherComponent.HasChildren ? otherComponent.SubComponents.Count : 0);
                                                if (!component.HasChildren)
                                                {
                                                    sb.Append(component.Value);
                                                    sb2.Append(component.Value);
                                                    subParts = new List<StringPart> { new StringPart(component.Value, currentCompareStringPartType) };
                                                }
                                                if (subComponentSize > 0)
                                                {
                                                    StringBuilder sb3 = new StringBuilder();
                                                    // sb3 collects the component's text for its tag the
                                                    // same way sb2 does for the field.
                                                    List<StringPart> subGlobalParts2 = component.HasChildren ? new List<StringPart>() : new List<StringPart> { new StringPart(component.Value, currentCompareStringPartType) };

                                                    for (int subComponentIndex = 0; subComponentIndex < subComponentSize; subComponentIndex++)
                                                    {
                                                        SubComponent subComponent = component.HasChildren && component.SubComponents.Count > subComponentIndex ? component.SubComponents[subComponentIndex] : null;
                                                        SubComponent otherSubComponent = otherComponent != null && otherComponent.HasChildren && otherComponent.SubComponents.Count > subComponentIndex ? otherComponent.SubComponents[subComponentIndex] : null;

                                                        if (subComponent != null)
                                                        {
                                                            // Closes an earlier Different run unless the field
                                                            // or component is flagged, flushing all three
                                                            // buffers together so they stay split at the same
                                                            // places.
                                                            if (!HL7MessageDifference.IsFieldDifferent(diffs, field, side) && !HL7MessageDifference.IsComponentDifferent(diffs, component, side) && currentCompareStringPartType != StringPartType.None && currentCompareStringPartType != StringPartType.Identical)
                                                            {
                                                                ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                                                ChangePartType(fieldGlobalParts2, currentCompareStringPartType, ref sb2);
                                                                ChangePartType(subGlobalParts2, currentCompareStringPartType, ref sb3);
                                                                currentCompareStringPartType = StringPartType.Identical;
                                                            }
                                                            if (subComponentIndex > 0)
                                                            {
                                                                sb.Append(subComponentDelimiter);
                                                                sb2.Append(subComponentDelimiter);
                                                                sb3.Append(subComponentDelimiter);
                                                            }

                                                            // A flagged subcomponent opens a Different run only
                                                            // when neither its component nor its field is
                                                            // flagged.
                                                            if (HL7MessageDifference.IsSubComponentDifferent(diffs, subComponent, side) && !HL7MessageDifference.IsComponentDifferent(diffs, component, side) && !HL7MessageDifference.IsFieldDifferent(diffs, field, side))
                                                            {
                                                                ChangePartType(segmentParts, currentCompareStringPartType, ref sb);
                                                                ChangePartType(fieldGlobalParts2, currentCompareStringPartType, ref sb2);
                                                                ChangePartType(subGlobalParts2, currentCompareStringPartType, ref sb3);
                                                                currentCompareStringPartType = StringPartType.Different;
                                                            }

                                                            sb.Append(subComponent.Value);
                                                            sb2.Append(subComponent.Value);
                                                            sb3.Append(subComponent.Value);
                                                            if (writingNodes)
                                                            {
                                                                BaseNode child = new BaseNode();
                                                                child.Tag = new MessageDefinitionTreeTag(subComponent.Name, segmentIndex, currentFieldIndex, new List<StringPart> { new StringPart(subComponent.Value, currentCompareStringPartType) }, null, subComponent);
                                                                componentNode.AddChild(child);
                                                            }
                                                        }
                                                        else if (subComponentIndex == 0 && !string.IsNullOrEmpty(component.Value))
                                                        {
                                                            // otherSubComponent is non-null here because the
                                                            // loop bound came from the other side; for the first
                                                            // slot, a plain value of this component is shown
                                                            // under the other side's subcomponent name as
                                                            // Identical.
                                                            componentNode.AddChild(new BaseNode { Tag = new MessageDefinitionTreeTag(otherSubComponent.Name, segmentIndex, currentFieldIndex, new List<StringPart> { new StringPart(component.Value, StringPartType.Identical) }, null, otherSubComponent) });
                                                        }
                                                        else
                                                        {
                                                            // Any other missing subcomponent gets an empty
                                                            // placeholder named after the other side's.
                                                            componentNode.AddChild(new BaseNode { Tag = new MessageDefinitionTreeTag(otherSubComponent.Name, segmentIndex, currentFieldIndex, false) });
                                                        }
                                                    }
                                                    // Whatever is left in sb3 is added under the current
                                                    // type; an empty buffer adds no part.
                                                    if (sb3.Length > 0)
                                                        subGlobalParts2.Add(new StringPart(sb3.ToString(), currentCompareStringPartType));
                                                    subGlobalParts = subGlobalParts2;
                                                }

                                                if (writingNodes)
                                                {
                                                    // The component tag carries its own value part
                                                    // (plain components only) and the split subcomponent
                                                    // text as its second list.
                                                    componentNode.Tag = new MessageDefinitionTreeTag(component.Name, segmentIndex, currentFieldIndex, subParts, subGlobalParts, component);
                                                }
                                            }
                                            else if (writingNodes)
                                            {
                                                // A component only the other side has gets a
                                                // placeholder; passing field lets a plain field's
                                                // value appear under the first one.
                                                fieldNode.AddChild(CreateEmptyComponentNodes(field, otherComponent, segmentIndex, currentFieldIndex, componentIndex));
                                            }
                                        }
                                        // Remaining field text is added under the current type, as
                                        // for sb3.
                                        if (sb2.Length > 0)
                                            fieldGlobalParts2.Add(new StringPart(sb2.ToString(), currentCompareStringPartType));
                                        fieldGlobalParts = fieldGlobalParts2;
                                    }

                                    if (writingNodes)
                                    {
                                        // The field tag holds its own value part when it is plain
                                        // and the split component text when components were
                                        // walked.
                                        fieldNode.Tag = new MessageDefinitionTreeTag(field.Name, segmentIndex, currentFieldIndex, fieldParts, fieldGlobalParts, field);
                                    }
                                }
                            }
                            else if (writingNodes)
                            {
                                // Write empty field nodes in message corresponding to existing other field nodes.
                                segmentNode.AddChild(CreateEmptyFieldNodes(otherField, segmentIndex, currentFieldIndex));
                            }
                            // currentFieldIndex counts repetition slots on both sides, including
                            // slots only the other side fills, so the index stored in each tag is
                            // the same position in both node trees.
                            currentFieldIndex++;
                        }
                    }
                }
            }
            // The end-of-line joins the final text run and therefore takes that run's type.
            if (writeEndOfLine)
            {
                sb.Append(messageEndOfLineDelimiter);
            }
            // The last run is flushed with whatever type is current.
            if (sb.Length > 0)
                segmentParts.Add(new StringPart(sb.ToString(), currentCompareStringPartType));
            if (writingNodes)
            {
                // The segment tag uses field index -1 and keeps the full part list as its second
                // list.
                segmentNode.Tag = new MessageDefinitionTreeTag(segment.Name, segmentIndex, -1, null, segmentParts, segment);
            }
            return segmentParts;
        }

        /// <summary>
        /// Ends the current run: non-empty buffered text is added as one part of the given type and
        /// the caller's builder variable is replaced with a new empty one, which is why it is
        /// passed by ref; an empty buffer adds nothing, so no zero-length parts appear.
        /// </summary>
        private static void ChangePartType(List<StringPart> segmentParts, StringPartType partType, ref StringBuilder segmentContent)
        {
            if (segmentContent.Length > 0)
            {
                segmentParts.Add(new StringPart(segmentContent.ToString(), partType));
                segmentContent = new StringBuilder();
            }
        }

        #endregion
    }
}
