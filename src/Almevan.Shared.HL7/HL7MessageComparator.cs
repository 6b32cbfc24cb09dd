/*
 * Compares HL7 v2 messages, and lists of messages, and reports their differences at segment, field
 * repetition, component and sub-component level. List comparison pairs messages either by their
 * position in the two lists or by an identity built from configured fields. Each pair goes to
 * CompareMessages, every pair (matched or not) is reported through a progress callback, and a
 * running total of differences is checked against a configured maximum. CompareMessages matches
 * segments by name, then descends through CompareSegment, CompareField and CompareComponent, each
 * returning a list of differences that its caller appends. One HL7MessageComparatorElementContext
 * is created per message pair and passed down, so the segment and field levels register each
 * element they visit with its side and position.
 */
namespace Almevan.Shared.HL7
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Almevan.Shared.HL7.Comparison;
    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.Util;

    /// <summary>
    /// Holds no state: every member is static, and all state of a comparison lives in locals and in
    /// the arguments passed between methods.
    /// </summary>
    public class HL7MessageComparator
    {
        /// <summary>
        /// Pairs the i-th message of each list and runs to the longer count. With 3 and 5 messages,
        /// indexes 3 and 4 are reported with one side null and a null difference list. Those
        /// unpaired messages add nothing to the difference total.
        /// </summary>
        public static void CompareMessagesListsByPosition(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction)
        {
            int count1 = messages1.Count;
            int count2 = messages2.Count;
            int count = Math.Max(count1, count2);
            int totalDifferencesCount = 0;
            for (var i = 0; i < count; i++)
            {
                List<HL7MessageDifference> messageDifferences = null;
                IMessage message1 = messages1.ElementAtOrDefault(i);
                IMessage message2 = messages2.ElementAtOrDefault(i);
                // Only a full pair is compared, so the running total counts differences found
                // inside paired messages alone.
                if (message1 != null && message2 != null)
                {
                    messageDifferences = CompareMessages(message1.GetMessageObject(), message2.GetMessageObject(), configuration);
                    totalDifferencesCount += messageDifferences.Count;
                }
                // Progress is reported before the limit check, so the message whose differences
                // cross the limit is still delivered to progressAction.
                progressAction?.Invoke(new MessageComparisonResult(message1, message2, messageDifferences, i, count));
                // The limit is off when MaximumDifferencesCount is zero or less, or when no
                // limitReachedAction is given. It trips only once the total exceeds the maximum:
                // with a maximum of 10, a total of exactly 10 continues. CurrentMessage is the
                // one-based number of the last message processed.
                if (limitReachedAction != null && configuration.MaximumDifferencesCount > 0 && totalDifferencesCount > configuration.MaximumDifferencesCount)
                {
                    limitReachedAction.Invoke(new LimitReachedArguments
                    {
                        CurrentMessage = i + 1,
                        MessageCount = count
                    });
                    break;
                }
            }
        }

        /// <summary>
        /// Pairs messages by identity instead of position. Each message of the first list is
        /// matched with the first unused message of the second list whose identity is equal.
        /// Second-list messages never matched are reported in a final pass. progressIndex numbers
        /// every reported result across both passes.
        /// </summary>
        public static void CompareMessagesListsByFields(List<IMessage> messages1, List<IMessage> messages2, MessageComparisonConfiguration configuration, Action<MessageComparisonResult> progressAction, Action<LimitReachedArguments> limitReachedAction)
        {
            int totalDifferencesCount = 0;
            int count1 = messages1.Count;
            int count2 = messages2.Count;
            int count = Math.Max(count1, count2);
            var progressIndex = 0;
            // Maps each identity found in the second list to its indexes in ascending order.
            // Lookups rely on the equality and hash code of MessageGroupIdentifier.
            var messageIdentities = GetMessageIdentities(messages2, configuration.MessageComparisonIdentification);
            // Records second-list indexes already matched, so no second-list message is paired
            // twice. With two messages on each side sharing one identity, the first pairs with the
            // lower index and the second with the next one.
            var processedIndexes = new HashSet<int>();
            for (var i = 0; i < count1; i++)
            {
                List<HL7MessageDifference> messageDifferences = null;
                IMessage message1 = null;
                // Stays -1 when no unused message shares the identity, leaving the result without
                // a counterpart and without a difference list.
                var index = -1;
                var currentMessage = messages1[i];
                var message = currentMessage.GetMessageObject();
                var messageIdentity = GetMessageIdentity(message, configuration.MessageComparisonIdentification);
                if (messageIdentities.ContainsKey(messageIdentity))
                {
                    foreach (var currentIndex in messageIdentities[messageIdentity])
                    {
                        if (processedIndexes.Contains(currentIndex))
                        {
                            continue;
                        }
                        processedIndexes.Add(currentIndex);
                        index = currentIndex;
                        break;
                    }
                }
                if (index >= 0 && count2 > index)
                {
                    // message1 receives the counterpart taken from the second list, which is then
                    // compared against the current first-list message.
                    message1 = messages2[index];
                    messageDifferences = CompareMessages(message, message1.GetMessageObject(), configuration);
                    totalDifferencesCount += messageDifferences.Count;
                }
                // Every first-list message produces exactly one progress result, matched or not,
                // before the limit is checked.
                progressAction?.Invoke(new MessageComparisonResult(currentMessage, message1, messageIdentity, messageDifferences, i, index, progressIndex, count));
                if (limitReachedAction != null && configuration.MaximumDifferencesCount > 0 && totalDifferencesCount > configuration.MaximumDifferencesCount)
                {
                    limitReachedAction.Invoke(new LimitReachedArguments
                    {
                        CurrentMessage = i + 1,
                        MessageCount = count
                    });
                    // Returning rather than breaking also skips the final pass, so unmatched
                    // second-list messages are not reported once the limit is hit.
                    return;
                }
                progressIndex++;
            }
            // Reports each second-list message the first pass never picked. This includes those
            // whose message object was null and so never entered the identity map.
            for (var i = 0; i < count2; i++)
            {
                if (processedIndexes.Contains(i))
                {
                    continue;
                }
                var message2 = messages2[i];
                var messageIdentity = GetMessageIdentity(message2.GetMessageObject(), configuration.MessageComparisonIdentification);
                progressAction?.Invoke(new MessageComparisonResult(message2, messageIdentity, i, progressIndex, count));
                progressIndex++;
            }
        }

        /// <summary>
        /// Returns an empty list when either message is null. Each segment of message1 is matched
        /// to the first unused segment of message2 with the same name and emptiness. Unmatched
        /// segments on either side become one-sided differences, and matched pairs are compared
        /// field by field. Segment order is checked only when CompareSegmentPosition is set.
        /// </summary>
        public static List<HL7MessageDifference> CompareMessages(Message.Message message1, Message.Message message2, MessageComparisonConfiguration configuration)
        {
            var result = new List<HL7MessageDifference>();
            
            if (message1 != null && message2 != null)
            {
                // Created once per message pair and shared by every CompareSegment call beneath
                // it, which passes it on to CompareField and CompareComponent.
                HL7MessageComparatorElementContext elementContext = new HL7MessageComparatorElementContext();
                // Holds segments of message2 already paired. GetSegment skips them, and the second
                // pass reports those not in it.
                var alreadyProcessedSegments = new List<Message.Segment>();
                var diffList = new List<HL7MessageDifference>();
                // Hold the indexes of unmatched segments in message1 and message2. The position
                // check uses them to compute relative indexes.
                var extraSegments = new HashSet<int>();
                var extraSegments2 = new HashSet<int>();

                if (message1.Segments != null)
                {
                    for (var index1 = 0; index1 < message1.Segments.Count; index1++)
                    {
                        var segment1 = message1.Segments[index1];
                        var segment2 = GetSegment(message2, segment1, alreadyProcessedSegments, out var index2);
                        // The filter is asked with -1 for field, component and sub-component to
                        // decide on the segment as a whole. This governs only segment-level
                        // entries, since CompareSegment asks the filter again for each field.
                        var processSegment = configuration.MessageComparisonFilter == null || configuration.MessageComparisonFilter.ProcessElement(segment1.Name, -1, -1, -1);
                        if (segment2 == null)
                        {
                            extraSegments.Add(index1);
                            if (processSegment)
                            {
                                result.Add(new HL7MessageDifference(message1, message2, segment1, index1, HL7MessageDifferenceSide.Message1));
                            }
                        }
                        else
                        {
                            alreadyProcessedSegments.Add(segment2);
                            if (processSegment)
                            {
                                // Paired segments are kept aside rather than added to the result.
                                // They become differences only if the position check below finds
                                // them at different relative places.
                                diffList.Add(new HL7MessageDifference(message1, message2, segment1, segment2, index1, index2));
                            }
                            var segmentResult = CompareSegment(elementContext, configuration, new HL7MessageDifferenceElement(message1, segment1), new HL7MessageDifferenceElement(message2, segment2), index1, index2);
                            result.AddRange(segmentResult);
                        }
                    }
                }
                // The count check skips the scan when every segment of message2 has already been
                // paired.
                if (message2.Segments != null && alreadyProcessedSegments.Count < message2.Segments.Count)
                {
                    for (var index = 0; index < message2.Segments.Count; index++)
                    {
                        var segment2 = message2.Segments[index];
                        if (alreadyProcessedSegments.Contains(segment2))
                        {
                            continue;
                        }
                        extraSegments2.Add(index);
                        if (configuration.MessageComparisonFilter == null || configuration.MessageComparisonFilter.ProcessElement(segment2.Name, -1, -1, -1))
                        {
                            result.Add(new HL7MessageDifference(message1, message2, segment2, index, HL7MessageDifferenceSide.Message2));
                        }
                    }
                }

                // Compares the index of each paired segment after discounting unmatched segments
                // before it on its own side. Example: message1 has MSH, PID and message2 has MSH,
                // EVN, PID, with EVN unmatched. PID sits at 1 and at 2, giving relative indexes 1
                // and 2 - 1 = 1, so no difference is added.
                if (configuration.CompareSegmentPosition)
                {
                    foreach (var diff in diffList)
                    {
                        var relativeIndexSegmentMessage1 = GetRelativeIndexSegment(diff.MessagePosition1.SegmentIndex, extraSegments);
                        var relativeIndexSegmentMessage2 = GetRelativeIndexSegment(diff.MessagePosition2.SegmentIndex, extraSegments2);
                        if (relativeIndexSegmentMessage1 != relativeIndexSegmentMessage2)
                        {
                            result.Add(diff);
                        }
                    }
                }
                // Sorts by the message1 segment index, or by the message2 index for entries that
                // only have that side. OrderBy is stable, so entries with equal index keep their
                // insertion order.
                result = result.OrderBy(p => p.MessagePosition1 != null ? p.MessagePosition1.SegmentIndex : p.MessagePosition2.SegmentIndex).ToList();
            }
            return result;
        }

        /// <summary>
        /// Subtracts the number of extra segments strictly below the index. Example: index 4 with
        /// extras {1, 3, 5} gives 4 - 2 = 2.
        /// </summary>
        private static int GetRelativeIndexSegment(int absoluteIndexSegment, HashSet<int> extraSegments)
        {
            return absoluteIndexSegment - extraSegments.Sum(esi => esi < absoluteIndexSegment ? 1 : 0);
        }

        /// <summary>
        /// Walks the fields of segment1 in groups of consecutive entries with the same Position,
        /// which are the repetitions of one field. For each group it takes, at the segment2 cursor
        /// index2, the consecutive entries with that same position. Repetitions are paired by
        /// number and compared, surplus repetitions become one-sided differences, and segment2
        /// fields left after the cursor are reported at the end.
        /// </summary>
        private static List<HL7MessageDifference> CompareSegment(HL7MessageComparatorElementContext elementContext, MessageComparisonConfiguration configuration, HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, int indexSegment1, int indexSegment2)
        {
            var result = new List<HL7MessageDifference>();
            var segment1 = element1.Segment;
            var segment2 = element2.Segment;
            int index1 = 0, index2 = 0;
            // segment 1 iteration.
            if (segment1.Fields != null)
            {
                var indexFieldAbsolute1 = 0;
                var indexFieldAbsolute2 = 0;
                while (index1 < segment1.Fields.Count)
                {
                    // Absolute indexes are the list positions where each group starts; a
                    // repetition's absolute index is that start plus its repetition number.
                    indexFieldAbsolute1 = index1;
                    indexFieldAbsolute2 = index2;
                    var fieldList1 = new List<Message.Field>();
                    var fieldList2 = new List<Message.Field>();
                    // segment1 loop for repetitions.
                    var field1 = segment1.Fields[index1];
                    // index2 advances only when the segment2 entry at the cursor has the group's
                    // position. A position present only in segment2 therefore holds the cursor
                    // until a segment1 group with that position arrives. Whatever is still after
                    // the cursor at the end goes to the trailing pass.
                    var field2 = segment2.Fields.Count > index2 ? segment2.Fields[index2] : null;
                    var position = field1.Position;
                    while (field1 != null && field1.Position == position)
                    {
                        fieldList1.Add(field1);
                        index1++;
                        field1 = segment1.Fields.Count > index1 ? segment1.Fields[index1] : null;
                    }
                    // segment2 loop for repetitions only if field was found.
                    while (field2 != null && field2.Position == position)
                    {
                        fieldList2.Add(field2);
                        index2++;
                        field2 = segment2.Fields.Count > index2 ? segment2.Fields[index2] : null;
                    }
                    // Compare previously loaded fields.
                    for (var repetition = 0; repetition < fieldList1.Count; repetition++)
                    {
                        var fieldNonRepeated1 = fieldList1[repetition];
                        var fieldNonRepeated2 = fieldList2.Count > repetition ? fieldList2[repetition] : null;
                        var processField = configuration.MessageComparisonFilter == null || configuration.MessageComparisonFilter.ProcessElement(segment1.Name, fieldNonRepeated1.Position, -1, -1);
                        // With IgnoreEmptyFields the repetition is skipped only when both sides
                        // are null or empty; a missing segment2 repetition counts as empty here.
                        processField = processField && (!FieldIsNullOrValueIsEmpty(fieldNonRepeated1) || !FieldIsNullOrValueIsEmpty(fieldNonRepeated2) || !configuration.IgnoreEmptyFields);

                        // Each visited repetition is registered with its side, segment index,
                        // zero-based field index (Position - 1), repetition number and absolute
                        // index.
                        elementContext.AddElement(new HL7MessageDifferencePosition(segment1.Name, indexSegment1, fieldNonRepeated1.Position - 1, repetition, indexFieldAbsolute1 + repetition), new HL7MessageDifferenceElement(element1.Message, segment1, fieldNonRepeated1), HL7MessageDifferenceSide.Message1);

                        if (fieldNonRepeated2 == null)
                        {
                            if (processField)
                            {
                                result.Add(new HL7MessageDifference(element1, element2, fieldNonRepeated1, indexSegment1, fieldNonRepeated1.Position - 1, repetition, indexFieldAbsolute1 + repetition, HL7MessageDifferenceSide.Message1));
                            }
                            // Leaving the repetition loop here means further segment1 repetitions
                            // beyond the segment2 count are neither reported nor registered.
                            break;
                        }
                        else
                        {
                            elementContext.AddElement(new HL7MessageDifferencePosition(segment2.Name, indexSegment2, fieldNonRepeated1.Position - 1, repetition, indexFieldAbsolute2 + repetition), new HL7MessageDifferenceElement(element2.Message, segment2, fieldNonRepeated2), HL7MessageDifferenceSide.Message2);

                            // Two leaf fields are compared by their Value. Letter case is ignored
                            // when CaseSensitiveComparison is false, and IgnoreWhiteSpace is
                            // passed through.
                            if (!fieldNonRepeated1.HasChildren && !fieldNonRepeated2.HasChildren)
                            {
                                var value1 = !fieldNonRepeated1.HasChildren ? fieldNonRepeated1.Value : (!fieldNonRepeated1.Components[0].HasChildren ? fieldNonRepeated1.Components[0].Value : fieldNonRepeated1.Components[0].SubComponents[0].Value);
                                var value2 = !fieldNonRepeated2.HasChildren ? fieldNonRepeated2.Value : (!fieldNonRepeated2.Components[0].HasChildren ? fieldNonRepeated2.Components[0].Value : fieldNonRepeated2.Components[0].SubComponents[0].Value);
                                if (processField&&!StringUtil.Compare(value1, value2, !configuration.CaseSensitiveComparison, false, configuration.IgnoreWhiteSpace))
                                {
                                    result.Add(new HL7MessageDifference(element1, element2, fieldNonRepeated1, fieldNonRepeated2, indexSegment1, indexSegment2, fieldNonRepeated1.Position - 1, repetition, indexFieldAbsolute1 + repetition, indexFieldAbsolute2 + repetition));
                                }
                            }

                            // If either side has components, the pair goes down to CompareField,
                            // which also handles a leaf on one side against components on the
                            // other.
                            if (fieldNonRepeated1.HasChildren || fieldNonRepeated2.HasChildren)
                            {
                                var fields = CompareField(elementContext, configuration, new HL7MessageDifferenceElement(element1.Message, segment1, fieldNonRepeated1), new HL7MessageDifferenceElement(element2.Message, segment2, fieldNonRepeated2), indexSegment1, indexSegment2, fieldNonRepeated1.Position - 1, repetition, indexFieldAbsolute1 + repetition, indexFieldAbsolute2 + repetition);
                                result.AddRange(fields);
                            }
                        }
                    }

                    // Compare extra repetitions found in segment 2.
                    for (var repetition = fieldList1.Count; repetition < fieldList2.Count; repetition++)
                    {
                        // Covers repetitions only segment2 has. Emptiness here is judged by
                        // IsEmptyOrContainsNullValue rather than IsEmpty.
                        var fieldNonRepeated2 = fieldList2[repetition];
                        elementContext.AddElement(new HL7MessageDifferencePosition(segment2.Name, indexSegment2, fieldNonRepeated2.Position - 1, repetition, indexFieldAbsolute2 + repetition), new HL7MessageDifferenceElement(element2.Message, segment2, fieldNonRepeated2), HL7MessageDifferenceSide.Message2);

                        if ((configuration.MessageComparisonFilter == null || configuration.MessageComparisonFilter.ProcessElement(segment2.Name, fieldNonRepeated2.Position, -1, -1)) && (!fieldNonRepeated2.IsEmptyOrContainsNullValue || !configuration.IgnoreEmptyFields))
                        {
                            result.Add(new HL7MessageDifference(element1, element2, fieldNonRepeated2, indexSegment2, fieldNonRepeated2.Position - 1, repetition, indexFieldAbsolute2 + repetition, HL7MessageDifferenceSide.Message2));
                        }
                    }
                }
            }
            // Compare extra fields found in segment.
            if (segment2.Fields != null && segment2.Fields.Count > index2)
            {
                // Rebuilds repetition numbers from position changes: trailing positions 5, 5, 6
                // give repetitions 0, 1, 0. Starting at -1 lets the first trailing field begin a
                // new run.
                int? previousPosition = -1;
                int repetition = 0;
                while (segment2.Fields.Count > index2)
                {
                    var field2 = segment2.Fields[index2];
                    if (field2.Position.Equals(previousPosition))
                    {
                        repetition++;
                    }
                    else
                    {
                        previousPosition = field2.Position;
                        repetition = 0;
                    }
                    if ((configuration.MessageComparisonFilter == null || configuration.MessageComparisonFilter.ProcessElement(segment2.Name, field2.Position, -1, -1)) && (!FieldIsNullOrValueIsEmpty(field2) || !configuration.IgnoreEmptyFields))
                    {
                        // The absolute index recorded for a trailing field is the cursor index2
                        // itself.
                        result.Add(new HL7MessageDifference(element1, element2, field2, indexSegment2, previousPosition.Value - 1, repetition, index2, HL7MessageDifferenceSide.Message2));
                    }

                    index2++;
                    elementContext.AddElement(new HL7MessageDifferencePosition(segment2.Name, indexSegment2, previousPosition.Value - 1, repetition, index2), new HL7MessageDifferenceElement(element2.Message, segment2, field2), HL7MessageDifferenceSide.Message2);
                }
            }

            return result;
        }

        /// <summary>
        /// Compares two field repetitions component by component, up to the larger component count,
        /// with a leaf field counting as zero components. At index 0 a leaf field's own Value
        /// stands in for its first component. Example: a leaf field1 with Value A against a field2
        /// with components A and B. Index 0 compares A with A and finds nothing; index 1 reports B
        /// as present only in message2, unless IgnoreEmptyFields is set and B is empty.
        /// </summary>
        private static List<HL7MessageDifference> CompareField(HL7MessageComparatorElementContext elementContext, MessageComparisonConfiguration configuration, HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, int indexSegment1, int indexSegment2, int indexField, int indexFieldRepetition, int indexFieldAbsolute1, int indexFieldAbsolute2)
        {
            var result = new List<HL7MessageDifference>();
            var segment1 = element1.Segment;
            var field1 = element1.Field;
            var field2 = element2.Field;
            var componentMax = Math.Max(field1.HasChildren ? field1.Components.Count : 0, field2.HasChildren ? field2.Components.Count : 0);
            for (var indexComponent = 0; indexComponent < componentMax; indexComponent++)
            {
                // The filter takes one-based component numbers, hence indexComponent + 1. A
                // rejected component is skipped without any entry.
                if (configuration.MessageComparisonFilter != null && !configuration.MessageComparisonFilter.ProcessElement(segment1.Name, field1.Position, indexComponent + 1, -1))
                {
                    continue;
                }
                var component1 = field1.HasChildren ? field1.Components.ElementAtOrDefault(indexComponent) : null;
                var component2 = field2.HasChildren ? field2.Components.ElementAtOrDefault(indexComponent) : null;
                // If either component has sub-components, the pair goes to CompareComponent, even
                // when the other side is null.
                if (component1 != null && component1.HasChildren || component2 != null && component2.HasChildren)
                {
                    var components = CompareComponent(elementContext, configuration, new HL7MessageDifferenceElement(element1.Message, element1.Segment, field1, component1), new HL7MessageDifferenceElement(element2.Message, element2.Segment, field2, component2), indexSegment1, indexSegment2, indexField, indexFieldRepetition, indexFieldAbsolute1, indexFieldAbsolute2, indexComponent);
                    result.AddRange(components);
                }
                else
                {
                    // Compare values for message1 content.
                    var value1 = component1 != null ? component1.Value : field1.Value;
                    var value2 = component2 != null ? component2.Value : field2.Value;
                    // When both components are present, or at the first component, the values are
                    // compared. Otherwise exactly one side exists and it is reported alone,
                    // subject to IgnoreEmptyFields.
                    if (component1 != null && component2 != null || indexComponent == 0)
                    {
                        if (!StringUtil.Compare(value1, value2, !configuration.CaseSensitiveComparison, false, configuration.IgnoreWhiteSpace))
                        {
                            result.Add(new HL7MessageDifference(element1, element2, component1, component2, indexSegment1, indexSegment2, indexField, indexFieldRepetition, indexFieldAbsolute1, indexFieldAbsolute2, indexComponent));
                        }
                    }
                    else if (component1 != null && (!configuration.IgnoreEmptyFields || !(string.IsNullOrEmpty(value1))))
                    {
                        result.Add(new HL7MessageDifference(element1, element2, component1, indexSegment1, indexField, indexFieldRepetition, indexFieldAbsolute1, indexComponent, HL7MessageDifferenceSide.Message1));
                    }
                    else if (component2 != null && (!configuration.IgnoreEmptyFields || !(string.IsNullOrEmpty(value2))))
                    {
                        result.Add(new HL7MessageDifference(element1, element2, component2, indexSegment2, indexField, indexFieldRepetition, indexFieldAbsolute2, indexComponent, HL7MessageDifferenceSide.Message2));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Applies the same scheme one level down. Sub-components are compared up to the larger
        /// count, and a component without sub-components counts as zero. At index 0, a leaf
        /// component's Value, or null when the component is missing, stands in for the first
        /// sub-component.
        /// </summary>
        private static List<HL7MessageDifference> CompareComponent(HL7MessageComparatorElementContext elementContext, MessageComparisonConfiguration configuration, HL7MessageDifferenceElement element1, HL7MessageDifferenceElement element2, int indexSegment1, int indexSegment2, int indexField, int indexFieldRepetition, int indexFieldAbsolute1, int indexFieldAbsolute2, int indexComponent)
        {
            var result = new List<HL7MessageDifference>();
            var segment1 = element1.Segment;
            var field1 = element1.Field;
            var component1 = element1.Component;
            var component2 = element2.Component;
            var subComponentMax = Math.Max(component1 != null && component1.HasChildren ? component1.SubComponents.Count : 0, component2 != null && component2.HasChildren ? component2.SubComponents.Count : 0);
            for (var indexSubComponent = 0; indexSubComponent < subComponentMax; indexSubComponent++)
            {
                // The filter takes one-based component and sub-component numbers, so both indexes
                // are raised by one.
                if (configuration.MessageComparisonFilter != null && !configuration.MessageComparisonFilter.ProcessElement(segment1.Name, field1.Position, indexComponent + 1, indexSubComponent + 1))
                {
                    continue;
                }
                var subComponent1 = component1 != null && component1.HasChildren ? component1.SubComponents.ElementAtOrDefault(indexSubComponent) : null;
                var subComponent2 = component2 != null && component2.HasChildren ? component2.SubComponents.ElementAtOrDefault(indexSubComponent) : null;
                var value1 = subComponent1 != null ? subComponent1.Value : component1?.Value;
                var value2 = subComponent2 != null ? subComponent2.Value : component2?.Value;
                // When both sub-components exist, or at index 0, values are compared. Otherwise
                // the one existing side is reported alone unless IgnoreEmptyFields is set and its
                // value is empty.
                if (subComponent1 != null && subComponent2 != null || indexSubComponent == 0)
                {
                    if (!StringUtil.Compare(value1, value2, !configuration.CaseSensitiveComparison, false, configuration.IgnoreWhiteSpace))
                    {
                        result.Add(new HL7MessageDifference(element1, element2, subComponent1, subComponent2, indexSegment1, indexSegment2, indexField, indexFieldRepetition, indexFieldAbsolute1, indexFieldAbsolute2, indexComponent, indexSubComponent));
                    }
                }
                else if (subComponent1 != null && (!configuration.IgnoreEmptyFields || !string.IsNullOrEmpty(value1)))
                {
                    result.Add(new HL7MessageDifference(element1, element2, subComponent1, indexSegment1, indexField, indexFieldRepetition, indexFieldAbsolute1, indexComponent, indexSubComponent, HL7MessageDifferenceSide.Message1));
                }
                else if (subComponent2 != null && (!configuration.IgnoreEmptyFields || !string.IsNullOrEmpty(value2)))
                {
                    result.Add(new HL7MessageDifference(element1, element2, subComponent2, indexSegment2, indexField, indexFieldRepetition, indexFieldAbsolute2, indexComponent, indexSubComponent, HL7MessageDifferenceSide.Message2));
                }
            }

            return result;
        }

        /// <summary>
        /// Scans linearly for the first segment with the same name and the same IsEmpty flag that
        /// is not in alreadyProcessedSegments. Several segments of one name therefore pair up in
        /// order of appearance. Returns null with position -1 when none fits, when the message or
        /// its segment list is null, or when segment1 has no name.
        /// </summary>
        private static Message.Segment GetSegment(Message.Message message, Message.Segment segment1, List<Message.Segment> alreadyProcessedSegments, out int position)
        {
            position = -1;
            if (message != null && message.Segments != null && !string.IsNullOrEmpty(segment1.Name) && alreadyProcessedSegments != null)
            {
                for (int i = 0; i < message.Segments.Count; i++)
                {
                    var segment = message.Segments[i];
                    if (!alreadyProcessedSegments.Contains(segment) && segment.Name == segment1.Name && segment.IsEmpty == segment1.IsEmpty)
                    {
                        position = i;
                        return segment;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Groups message indexes by identity, adding indexes in ascending order so that matching
        /// in CompareMessagesListsByFields follows list order. Messages whose message object is
        /// null are left out.
        /// </summary>
        private static Dictionary<MessageGroupIdentifier, List<int>> GetMessageIdentities(List<IMessage> messages, HL7MessageComparisonIdentification identifiers)
        {
            var result = new Dictionary<MessageGroupIdentifier, List<int>>();
            for (int i = 0; i < messages.Count; i++)
            {
                var message = messages[i].GetMessageObject();
                if (message != null)
                {
                    var groupIdentity = GetMessageIdentity(message, identifiers);
                    if (!result.ContainsKey(groupIdentity))
                    {
                        result.Add(groupIdentity, new List<int>());
                    }
                    result[groupIdentity].Add(i);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a message's identity from the configured identifier fields. A null message or
        /// null identifiers yields a new, empty identifier.
        /// </summary>
        private static MessageGroupIdentifier GetMessageIdentity(Message.Message message, HL7MessageComparisonIdentification identifiers)
        {
            var result = new MessageGroupIdentifier();
            if (message == null || identifiers == null)
            {
                return result;
            }
            // Holds the flattened fields of all segments. A field's index in this list is the
            // position passed to AddAndUpdateRelativeValue with its value.
            var fields = message.Segments.SelectMany(p => p.Fields).ToList();
            foreach (var identifier in identifiers.Fields)
            {
                // Selects segments whose name matches, or any segment when identifier.Segment is
                // empty. When identifier.Field is above zero, a segment must also contain that
                // field; when it is zero or less, all fields of each segment are taken.
                var fieldsList = message.Segments.Where(s => (string.IsNullOrEmpty(identifier.Segment) || s.Name == identifier.Segment) && s.Fields != null && ((identifier.Field <= 0) || (s.ContainsFieldById(identifier.Field)))).Select(s => identifier.Field <= 0 ? s.Fields : s.GetFieldById(identifier.Field));
                if (fieldsList.Any())
                {
                    // Keeps only fields that have the requested component, and for a sub-component
                    // number above 1, the requested sub-component. Numbers of 1 or less need no
                    // check, so a plain field passes for component 1.
                    foreach (var field in fieldsList.SelectMany(p => p).Where(f => (identifier.Component <= 1 || f.Components != null && f.Components.Count >= identifier.Component) && (identifier.SubComponent <= 1 || (identifier.Component > 0 && f.Components != null && f.Components.Count >= identifier.Component && f.Components[identifier.Component - 1].SubComponents != null && f.Components[identifier.Component - 1].SubComponents.Count >= identifier.SubComponent))).ToList())
                    {
                        var index = fields.IndexOf(field);
                        if (index >= 0)
                        {
                            string fieldValue;
                            // Takes the value at the most specific level present: the
                            // sub-component's Value, else the component written by
                            // HL7MessageWriter, else the whole field written with the message's
                            // field delimiter.
                            if (identifier.SubComponent > 0 && field.Components != null && field.Components.Count >= identifier.Component && field.Components[identifier.Component - 1].SubComponents != null && field.Components[identifier.Component - 1].SubComponents.Count >= identifier.SubComponent)
                            {
                                fieldValue = field.Components[identifier.Component - 1].SubComponents[identifier.SubComponent - 1].Value;
                            }
                            else if (identifier.Component > 0 && field.Components != null && field.Components.Count >= identifier.Component)
                            {
                                fieldValue = HL7MessageWriter.WriteComponent(field.Components[identifier.Component - 1], message.CharacterEncoding);
                            }
                            else
                            {
                                fieldValue = HL7MessageWriter.WriteField(field, message.FieldDelimiter, message.CharacterEncoding);
                            }

                            // Empty values add nothing to the identity.
                            if (!string.IsNullOrEmpty(fieldValue))
                            {
                                if (identifiers.ConsiderIdAsNumeric)
                                {
                                    // With ConsiderIdAsNumeric, the value is replaced by the text
                                    // of the FormatUtil.TryParseLong result, so identities compare
                                    // in that converted form.
                                    fieldValue = FormatUtil.TryParseLong(fieldValue, true).ToString();
                                }

                                // Reuses an identifier already in the result when
                                // GetSimilarIdentifier finds one, so several matching fields can
                                // add to one entry instead of creating one each.
                                var messageIdentifier = MessageIdentifier.GetSimilarIdentifier(identifier, result.Identifiers);
                                if (messageIdentifier == null)
                                {
                                    messageIdentifier = new MessageIdentifier(identifier);
                                    result.Identifiers.Add(messageIdentifier);
                                }
                                result.AddAndUpdateRelativeValue(messageIdentifier, index, fieldValue);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A missing field counts as empty, which lets CompareSegment test a segment2 repetition
        /// that may not exist.
        /// </summary>
        private static bool FieldIsNullOrValueIsEmpty(Message.Field field)
        {
            return field == null || field.IsEmpty;
        }
    }
}
