/*
 * Selects HL7 messages that satisfy a tree of data filters combined with AND and OR. Both public
 * FilterMessages overloads build one DataFilterGrouping, then for each message build a fresh
 * usedSegments map and pass both to FilterSingleMessage. FilterSingleMessage walks the tree and
 * calls the leaf ValidateMessage for each filter. The leaf step picks the segments, field
 * repetitions, components or subcomponents the filter addresses; ValidateFields turns them into
 * strings, and ValidateValue applies the filter's operation to each string. The usedSegments map
 * is the shared state: under AND, segment instances matched by one filter on a segment name
 * restrict later filters on that same name, so those filters must hold on the same segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// HL7 message filter
    /// </summary>
    public class HL7MessageFilter
    {
        /// <summary>
        /// The operations the filter handles (ValidateValue), as the data filter grids offer them.
        /// </summary>
        public static readonly FilterOperationType[] OperationTypes =
        {
            FilterOperationType.Equals, FilterOperationType.GreaterThan, FilterOperationType.GreaterThanOrEquals, FilterOperationType.LessThan,
            FilterOperationType.LessThanOrEquals, FilterOperationType.Like, FilterOperationType.Exists, FilterOperationType.Empty,
            FilterOperationType.Regex, FilterOperationType.In, FilterOperationType.InTable
        };

        /// <summary>
        /// Filter HL7 messages by several filters. 
        /// </summary>
        /// <param name="messages">HL7 messages</param>
        /// <param name="dataFilters">data filters</param>
        /// <param name="specificationDefinition">specification definition</param>
        /// <param name="caseSensitive">case sensitive</param>
        /// <param name="filteredMessageAction">callback for filtered messages</param>
        public static void FilterMessages(IEnumerable<IMessage> messages, List<DataFilter> dataFilters,
            SpecificationDefinition specificationDefinition, bool caseSensitive, Action<Message.Message> filteredMessageAction)
        {
            // Left null, so each elementList?.Add further down is skipped and this overload
            // gathers no matched elements.
            List<object> elementList = null;

            // Built once and shared by all messages; FilterSingleMessage rewrites a None operator
            // on its nodes to And, and that change stays on this object for later messages.
            var dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(dataFilters, specificationDefinition);

            foreach (IMessage selectedMessage in messages)
            {
                Message.Message message = selectedMessage.GetMessageObject();

                // Rebuilt for each message so recorded segments never carry over from one message
                // to the next. Each segment name that two or more filters use maps to an empty
                // set, e.g. filters on PID-3 and PID-5 give { PID: {} }, while a single OBX filter
                // adds no key. For names left out, ValidateFields returns on their first match
                // instead of recording segments.
                var usedSegments = dataFilters.Where(p => !string.IsNullOrEmpty(p.Segment)).ToLookup(p => p.Segment)
                    .Where(p => p.Count() > 1)
                    .ToDictionary(p => p.Key, p => new HashSet<Segment>());

                if (message != null)
                {
                    // Returns the same message object on a match, and null otherwise, including
                    // when an exception was logged inside.
                    Message.Message filteredMessage = FilterSingleMessage(message, dataFilterGrouping, specificationDefinition, caseSensitive, usedSegments, ref elementList);
                    if (filteredMessage != null)
                    {
                        filteredMessageAction(filteredMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Filter HL7 messages by several filters. 
        /// </summary>
        /// <param name="messages">HL7 messages</param>
        /// <param name="dataFilters">data filters</param>
        /// <param name="specificationDefinition">specification definition</param>
        /// <param name="caseSensitive">case sensitive</param>
        /// <param name="elementList">filtered elements</param>
        public static List<T> FilterMessages<T>(List<DataFilter> dataFilters, List<T> messages, 
            SpecificationDefinition specificationDefinition, bool caseSensitive, out List<List<object>> elementList) where T: IMessage
        {
            // One inner list per accepted message, in the same order as the returned list, holding
            // the elements that satisfied the filters.
            elementList = new List<List<object>>();

            List<T> filteredList = new List<T>();

            try
            {
                var dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(dataFilters, specificationDefinition);
                
                // With no filters in the grouping, or a null input list, filtering is skipped and
                // the else branch hands back the input.
                if (dataFilterGrouping.ContainsFilters && messages != null)
                {
                    foreach (T selectedMessage in messages)
                    {
                        Message.Message message = selectedMessage.GetMessageObject();

                        var usedSegments = dataFilters.Where(p => !string.IsNullOrEmpty(p.Segment)).ToLookup(p => p.Segment)
                            .Where(p => p.Count() > 1)
                            .ToDictionary(p => p.Key, p => new HashSet<Segment>());

                        // A fresh list per message, so elements gathered by earlier AND entries of
                        // a message that is finally rejected are dropped with it.
                        List<object> validatedElements = new List<object>();
                        // Messages whose message object is null are skipped rather than kept.
                        if (message == null || FilterSingleMessage(message, dataFilterGrouping, specificationDefinition, caseSensitive, usedSegments, ref validatedElements) == null)
                            continue;
                        filteredList.Add(selectedMessage);
                        elementList.Add(validatedElements);
                    }
                }
                else
                {
                    // The caller gets back the same list instance, or null when messages was null,
                    // and elementList stays empty.
                    filteredList = messages;
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop; the messages accepted so far are returned, and
                // elementList still matches them entry for entry.
                ErrorUtil.LogError(ex);
            }

            return filteredList;
        }

        /// <summary>
        /// Filter single HL7 message by data filters
        /// </summary>
        /// <param name="message">HL7 message</param>
        /// <param name="dataFilterGrouping"> data filter grouping tree of filters</param>
        /// <param name="specificationDefinition">specificatoin definition</param>
        /// <param name="caseSensitive">case sensitive</param>
        /// <param name="elementList">used elements</param>
        private static Message.Message FilterSingleMessage(Message.Message message, DataFilterGrouping dataFilterGrouping, SpecificationDefinition specificationDefinition, bool caseSensitive,
            Dictionary<string, HashSet<Segment>> usedSegments, ref List<object> elementList)
        {
            // Returns the message itself when the grouping holds for it and null otherwise; a
            // nested grouping recurses here and counts as found when the recursive call returns
            // non-null.
            Message.Message filteredMessage = null;

            try
            {
                // found ends up holding the result of the last entry evaluated. Under OR the loop
                // stops at the first true entry and under AND at the first false one, so this
                // equals the group's result. With no entries the loop never runs and the message
                // is rejected.
                bool found = false;

                // group with no logical operator is handled as AND operator
                dataFilterGrouping.OperatorType = dataFilterGrouping.OperatorType == OperatorType.None
                    ? OperatorType.And
                    : dataFilterGrouping.OperatorType;

                // filter message by message data filters
                for (int i = 0; i < dataFilterGrouping.Entries.Count; i++)
                {
                    // used segments for message: all results for "OR" operator, used only for "AND" operator
                    var usedSegmentsWithFilters = dataFilterGrouping.OperatorType == OperatorType.And
                        ? usedSegments
                        : dataFilterGrouping.FlattenDataFilters().Where(p => !string.IsNullOrEmpty(p.Segment))
                            .ToLookup(p => p.Segment).Where(p => p.Count() > 1).ToDictionary(p => p.Key, p => new HashSet<Segment>());

                    // For OR groups the dictionary above is rebuilt for every entry from this
                    // group's own filters, so each alternative starts with empty segment sets and
                    // one branch's recorded segments never narrow another's. Under AND the
                    // caller's dictionary is passed through and keeps accumulating across entries.
                    var filterOrGrouping = dataFilterGrouping.Entries[i];
                    if (filterOrGrouping.Filter is DataFilter)
                    {
                        // Leaf filters are checked with collectAllElements false, so only elements
                        // that satisfied the filter reach elementList.
                        var filter = filterOrGrouping.Filter as DataFilter;

                        // validate simple filter
                        found = ValidateMessage(message, filter, specificationDefinition, caseSensitive, usedSegmentsWithFilters, false, ref elementList);
                        if ((dataFilterGrouping.OperatorType == OperatorType.Or) && found)
                        {
                            // one item of OR group found, we can break
                            break;
                        }
                        else if (dataFilterGrouping.OperatorType == OperatorType.And && !found)
                        {
                            // one item of AND group not found, message has to be ignored
                            break;
                        }
                    }
                    else if (filterOrGrouping.Grouping != null)
                    {
                        // validate grouped filters
                        found = FilterSingleMessage(message, filterOrGrouping.Grouping, specificationDefinition, caseSensitive, usedSegmentsWithFilters, ref elementList) != null;
                        if ((dataFilterGrouping.OperatorType == OperatorType.Or) && found)
                        {
                            // one item of OR group found, we can break
                            break;
                        }
                        else if (dataFilterGrouping.OperatorType == OperatorType.And && !found)
                        {
                            // one item of AND group not found, message has to be ignored
                            break;
                        }
                    }
                }

                if (found)
                {
                    // all entries are found - message could be included in result list by action
                    filteredMessage = message;
                }
            }
            catch (Exception ex)
            {
                // Any exception below, for example from Regex.Match on an invalid pattern, is
                // logged here, and the message counts as not matching.
                ErrorUtil.LogError(ex);
            }
            return filteredMessage;
        }

        /// <summary>
        /// Validate HL7 messages by data filter
        /// </summary>
        /// <param name="message">HL7 message object</param>
        /// <param name="dataFilterGrouping">data filter grouping tree of filters</param>
        /// <param name="specificationDefinition">specification definition</param>
        /// <param name="usedSegments">used segments</param>
        /// <param name="dataFilterResults">data filter results</param>
        /// <returns>validated boolean flag</returns>
        private static bool ValidateMessage(Message.Message message, DataFilterGrouping dataFilterGrouping, 
            SpecificationDefinition specificationDefinition, Dictionary<string, HashSet<Segment>> usedSegments,
            ref List<DataFilterResult> dataFilterResults)
        {
            // Evaluates the whole tree without stopping early, so every leaf filter appends one
            // DataFilterResult to dataFilterResults in tree order, and nested groupings append to
            // the same list.
            bool validatedItem = false;

                // A null message or grouping gives false and adds no results.
                if (message != null && dataFilterGrouping != null)
                {
                    // group with no logical operator is handled as AND operator
                    dataFilterGrouping.OperatorType = dataFilterGrouping.OperatorType == OperatorType.None
                        ? OperatorType.And
                        : dataFilterGrouping.OperatorType;

                    // filter message by message data filters
                    for (int i = 0; i < dataFilterGrouping.Entries.Count; i++)
                    {
                        // used segments for message: all results for "OR" operator, used only for "AND" operator
                        var usedSegmentsWithFilters = dataFilterGrouping.OperatorType == OperatorType.And
                            ? usedSegments
                            : dataFilterGrouping.FlattenDataFilters().Where(p => !string.IsNullOrEmpty(p.Segment))
                                .ToLookup(p => p.Segment).Where(p => p.Count() > 1).ToDictionary(p => p.Key, p => new HashSet<Segment>());

                        var filterOrGrouping = dataFilterGrouping.Entries[i];
                        if (filterOrGrouping.Filter is DataFilter)
                        {
                            var filter = filterOrGrouping.Filter as DataFilter;

                            // validate simple filter
                            List<object> validatedElements = new List<object>();
                            // Leaves are always checked case-sensitively and with
                            // collectAllElements, so validatedElements receives each examined
                            // element up to and including the first match.
                            bool validate = ValidateMessage(message, filter, specificationDefinition, true, usedSegmentsWithFilters, true, ref validatedElements);
                            // The result keeps the first collected element, which is the first one
                            // examined and not necessarily the one that matched, or null when
                            // nothing was examined.
                            dataFilterResults.Add(new DataFilterResult(filter, validate, validatedElements.Count > 0 ? validatedElements[0] : null));
                            // Combines without short-circuit. Under OR, any true entry makes the
                            // group true. Under AND, the (i == 0) term seeds the result with true,
                            // so entry results true, false, true give true, then false, then
                            // false.
                            validatedItem = dataFilterGrouping.OperatorType == OperatorType.Or ? validatedItem | validate : ((i == 0) | validatedItem) & validate;
                        }
                        else if (filterOrGrouping.Grouping != null)
                        {
                            // validate grouped filters
                            var validate = ValidateMessage(message, filterOrGrouping.Grouping, specificationDefinition, usedSegmentsWithFilters, ref dataFilterResults);
                            validatedItem = dataFilterGrouping.OperatorType == OperatorType.Or ? validatedItem | validate : ((i == 0) | validatedItem) & validate;
                        }
                    }
                }
            
            return validatedItem;
        }

        /// <summary>
        /// Validate single HL7 message by data filter
        /// </summary>
        /// <param name="message">HL7 message</param>
        /// <param name="filter">data filter</param>
        /// <param name="specificationDefinition">specificatoin definition</param>
        /// <param name="caseSensitive">case sensitive</param>
        /// <param name="usedSegments">used segments</param>
        /// <param name="collectAllElements">collect also non validated elements</param>
        /// <param name="elementList">data filter elements</param>
        private static bool ValidateMessage(Message.Message message, DataFilter filter, SpecificationDefinition specificationDefinition, bool caseSensitive, 
            Dictionary<string, HashSet<Segment>> usedSegments, bool collectAllElements, ref List<object> elementList)
        {
            // Decides one filter against one message; the result is false whenever the message has
            // no segments, whatever the operation.
            bool validatedMessage = false;

            // A field, component or subcomponent position of 0 or less means that position is not
            // set.
            bool isNotDefinedField = filter.Field <= 0 && filter.Component <= 0 && filter.SubComponent <= 0;
            // No segment name and no position means a general search over every field of every
            // segment; this flag is passed on to ValidateFields as isGeneral.
            bool isSegment = string.IsNullOrEmpty(filter.Segment) && isNotDefinedField;
            // A segment name without any position means the filter targets the segment as a whole.
            bool isSegmentField = !string.IsNullOrEmpty(filter.Segment) && isNotDefinedField;
            if (message.Segments != null && message.Segments.Count > 0)
            {
                // validate defined segment only
                if (isSegmentField)
                {
                    // Exists and Empty on a whole segment are decided here from the first segment
                    // with that name and never reach the value checks below.
                    if (filter.OperationType == FilterOperationType.Exists ||
                        filter.OperationType == FilterOperationType.Empty)
                    { 
                        var foundSegment = message.Segments.Where(s => s.Name == filter.Segment).FirstOrDefault();
                        if (foundSegment != null)
                        {
                            if (filter.OperationType == FilterOperationType.Exists)
                            {
                                // When the segment is present, Exists with any IsType other than
                                // Is fails.
                                if (filter.IsType != FilterIsType.Is)
                                    return validatedMessage;

                                validatedMessage = true;
                                elementList?.Add(foundSegment);
                                return validatedMessage;
                            }
                            else if ((filter.IsType == FilterIsType.Is && (foundSegment.Fields == null || foundSegment.Fields.Count == 0)) ||
                                (filter.IsType == FilterIsType.IsNot && foundSegment.Fields != null && foundSegment.Fields.Count > 0))
                            {
                                // For Empty, a segment counts as empty when Fields is null or has
                                // no entries. Is succeeds in that case, and IsNot succeeds when
                                // the segment has at least one field.
                                validatedMessage = true;
                                elementList?.Add(foundSegment);
                                return validatedMessage;
                            }
                        }
                        else if (filter.IsType == FilterIsType.IsNot && filter.OperationType == FilterOperationType.Exists)
                        {
                            // not presenced in search result
                            validatedMessage = true;
                        }
                        // A missing segment satisfies only Exists with IsNot; Empty fails either
                        // way.
                        return validatedMessage;
                    }
                }

                // get either defined segments or segments found in used segments
                var segments = message.Segments;
                // When earlier filters on the same segment name already recorded matching
                // segments, only those instances are searched. For example, after PID-3 matched
                // the second of two PID segments, a following PID-5 filter looks at that PID
                // alone. An empty set falls back to all segments.
                if (!string.IsNullOrEmpty(filter.Segment) && usedSegments.ContainsKey(filter.Segment) && usedSegments[filter.Segment].Count > 0)
                {
                    // The copy follows the set's enumeration order, which need not be the order of
                    // the segments in the message.
                    segments = new List<Segment>(usedSegments[filter.Segment]);
                }

                // Deferred query, enumerated by Count() and again by the foreach below. It keeps
                // segments with the filter's name, or any name when none is set. A segment that
                // still carries a raw Value is parsed on demand by HL7MessageReader.ProcessSegment
                // with the message's delimiters and kept only if that returns true. It must then
                // have Fields and, when a field position is set, contain that field. Fields is
                // either the whole field list or the list GetFieldById returns.
                var segmentsAndFields = segments.Where(s => (string.IsNullOrEmpty(filter.Segment) || s.Name == filter.Segment) &&
                                                            (s.Value == null || HL7MessageReader.ProcessSegment(s, s.Value, message.FieldDelimiter, message.ComponentDelimiter, message.RepeatDelimiter, message.SubComponentDelimiter, message.EscapeDelimiter)) &&
                                                            (s.Fields != null && (filter.Field <= 0 || s.ContainsFieldById(filter.Field))))
                             .Select(s => new
                             {
                                 Segment = s,
                                 Fields = filter.Field <= 0 ? s.Fields : s.GetFieldById(filter.Field)
                             });
                // get segments which contains field or component in case of undefined value
                if (segmentsAndFields.Count() > 0)
                {
                    // generate single list of all used segments and fields
                    var selectedSegments = new List<SegmentAndFieldEntry>();
                    // Flattens the candidates to one entry per segment and field. With no
                    // FieldRepetition every entry of Fields is taken; otherwise only the 1-based
                    // repetition is taken, e.g. FieldRepetition 2 takes Fields[1] and only when
                    // the list has at least two entries.
                    foreach (var segmentAndField in segmentsAndFields)
                    {
                        if (segmentAndField.Fields != null)
                        {
                            if (filter.FieldRepetition <= 0)
                            {
                                selectedSegments.AddRange(segmentAndField.Fields.Select(p => new SegmentAndFieldEntry(segmentAndField.Segment, p)));
                            }
                            else if (segmentAndField.Fields.Count > (filter.FieldRepetition - 1))
                            {
                                selectedSegments.Add(new SegmentAndFieldEntry(segmentAndField.Segment, segmentAndField.Fields[filter.FieldRepetition - 1]));
                            }
                        }
                    }

                    // get only those ones where exist defined component or subcomponent
                    IEnumerable<SegmentAndFieldEntry> segmentsAndFieldsFiltered = selectedSegments
                        .Where(p => (filter.Component <= 1 || (p.Field.Components != null && p.Field.Components.Count >= filter.Component))
                        && (filter.SubComponent <= 1 || (filter.Component > 0 && p.Field.Components != null 
                          && p.Field.Components.Count >= filter.Component
                          && p.Field.Components[filter.Component - 1].SubComponents != null && p.Field.Components[filter.Component - 1].SubComponents.Count >= filter.SubComponent)));

                    // The query above keeps entries that actually have the addressed position. A
                    // Component of 0 or 1 passes any field; otherwise the field needs at least
                    // that many components. A SubComponent above 1 also needs Component set and
                    // enough subcomponents, e.g. component 3, subcomponent 2 needs
                    // Components.Count >= 3 and Components[2].SubComponents.Count >= 2.
                    if (segmentsAndFieldsFiltered.Count() > 0)
                    {
                        Segment segment = null;

                        // For Equals and Like on a whole segment, the candidates are replaced by
                        // one entry whose field text is the first segment of that name written out
                        // with WriteSegment, so the criteria are compared with the segment's full
                        // text. segment is set so ValidateFields reports the segment object as the
                        // matched element. Other operations on a whole segment go on with each of
                        // its fields.
                        if (isSegmentField)
                        {
                            if (filter.OperationType == FilterOperationType.Equals || filter.OperationType == FilterOperationType.Like)
                            {
                                var foundSegment = message.Segments.Where(s => s.Name == filter.Segment).FirstOrDefault();
                                if (foundSegment != null)
                                {

                                    var segText = HL7MessageWriter.WriteSegment(foundSegment, message.FieldDelimiter, message.CharacterEncoding);
                                    segmentsAndFieldsFiltered = new List<SegmentAndFieldEntry> { new SegmentAndFieldEntry(foundSegment, new Field(foundSegment.Name, segText)) };
                                    segment = foundSegment;
                                }
                            }
                        }
                        // validate found fields or components
                        validatedMessage = ValidateFields(filter, segmentsAndFieldsFiltered.ToList(), elementList, message, segment, isSegment, caseSensitive, collectAllElements, specificationDefinition, usedSegments);
                    }
                    else if (filter.OperationType == FilterOperationType.Exists && filter.IsType == FilterIsType.IsNot)
                    {
                        // Exists with IsNot also succeeds when no candidate has the addressed
                        // component or subcomponent, and, just below, when no segment carries the
                        // field at all.
                        validatedMessage = true;
                    }
                }
                else if (filter.OperationType == FilterOperationType.Exists && filter.IsType == FilterIsType.IsNot)
                {
                    validatedMessage = true;
                }
            }

            return validatedMessage;
        }

        /// <summary>
        /// Validate HL7 segments and fields
        /// </summary>
        /// <param name="filter">data filter</param>
        /// <param name="segmentAndFields">segments and fields</param>
        /// <param name="elementList">element list</param>
        /// <param name="message">message</param>
        /// <param name="segment">segments</param>
        /// <param name="isGeneral">general search - segment not specified</param>
        /// <param name="caseSensitive">case sensitive</param>
        /// <param name="collectAllElements">collect also non validated elements</param>
        /// <returns></returns>
        private static bool ValidateFields(DataFilter filter, List<SegmentAndFieldEntry> segmentAndFields, List<object> elementList, Message.Message message,
            Segment segment, bool isGeneral, bool caseSensitive, bool collectAllElements, SpecificationDefinition specificationDefinition, Dictionary<string, HashSet<Segment>> usedSegments)
        {
            // Walks the candidate entries in order and turns each into the strings ValidateValue
            // compares, paired index by index with the objects reported as matched.
            int i = 0;
            bool validatedMessage = false;
            
            for (; segmentAndFields.Count > i; i++)
            {
                var segmentAndField = segmentAndFields[i];

                // select from message the interested segments, fields, components, subcomponents
                List<string> selectedValues = new List<string>();
                List<object> selectedElements = new List<object>();
                // Branch order: a present subcomponent first, then a present component, then the
                // whole field. In a general search, fields and components with nested parts are
                // split into their leaf values instead of being written as one string.
                if (filter.SubComponent > 0 && segmentAndField.Field.Components != null && segmentAndField.Field.Components.Count >= filter.Component
                    && segmentAndField.Field.Components[filter.Component - 1].SubComponents != null 
                    && segmentAndField.Field.Components[filter.Component - 1].SubComponents.Count >= filter.SubComponent)
                {
                    // subcomponent is defined and present
                    selectedValues.Add(segmentAndField.Field.Components[filter.Component - 1].SubComponents[filter.SubComponent - 1].Value);
                    selectedElements.Add(segmentAndField.Field.Components[filter.Component - 1].SubComponents[filter.SubComponent - 1]);
                }
                else if (filter.Component > 0 && segmentAndField.Field.Components != null && segmentAndField.Field.Components.Count >= filter.Component)
                {
                    // component is defined and present
                    if (!isGeneral || segmentAndField.Field.Components[filter.Component - 1].SubComponents == null 
                        || segmentAndField.Field.Components[filter.Component - 1].SubComponents.Count == 0)
                    {
                        // Outside a general search, or when the component has no subcomponents,
                        // the component is compared as a single string written by
                        // HL7MessageWriter.WriteComponent.
                        selectedValues.Add(HL7MessageWriter.WriteComponent(segmentAndField.Field.Components[filter.Component - 1], message.CharacterEncoding));
                        selectedElements.Add(segmentAndField.Field.Components[filter.Component - 1]);
                    }
                    else
                    {
                        // In a general search, each subcomponent of the addressed component is
                        // compared on its own.
                        foreach (var subComponent in segmentAndField.Field.Components[filter.Component - 1].SubComponents)
                        {
                            selectedValues.Add(subComponent.Value);
                            selectedElements.Add(subComponent);
                        }
                    }
                }
                else if (!isGeneral || segmentAndField.Field.Components == null || segmentAndField.Field.Components.Count == 0)
                {
                    // checking entire field
                    selectedValues.Add(HL7MessageWriter.WriteField(segmentAndField.Field, message.FieldDelimiter, message.CharacterEncoding));
                    // Whole-field text comes from WriteField with the message's field delimiter,
                    // and a Component of 1 on a field without components also ends up here. The
                    // reported element is the segment when the caller passed one for segment-level
                    // Equals or Like, and the field otherwise.
                    selectedElements.Add(segment ?? (object)segmentAndField.Field);
                }
                else
                {
                    // get all values from components
                    foreach (Component component in segmentAndField.Field.Components)
                    {
                        // General search: a component without subcomponents yields its Value, and
                        // one with subcomponents yields each subcomponent's Value, so every leaf
                        // is compared separately.
                        if (component.SubComponents == null || component.SubComponents.Count == 0)
                        {
                            selectedValues.Add(component.Value);
                            selectedElements.Add(component);
                        }
                        else
                        {
                            foreach (var subComponent in component.SubComponents)
                            {
                                selectedValues.Add(subComponent.Value);
                                selectedElements.Add(subComponent);
                            }
                        }
                    }
                }

                // ValidateValue appends the matched elements to elementList itself.
                var validatedItem = ValidateValue(filter, selectedValues, selectedElements, elementList, message, caseSensitive, collectAllElements, specificationDefinition);
                if (validatedItem)
                {
                    validatedMessage = validatedItem;

                    // For a segment name tracked in usedSegments, the loop keeps going after a
                    // match so that every matching segment instance is recorded for later filters
                    // on that name; otherwise the first match ends the search.
                    if (!string.IsNullOrEmpty(filter.Segment) && usedSegments.ContainsKey(filter.Segment))
                    {
                        // validated message but has to control the other segments, if custom operator filter is used
                        usedSegments[filter.Segment].Add(segmentAndField.Segment);
                    }
                    else
                    {
                        return validatedItem;
                    }
                }
            }

            // True when at least one entry matched on a tracked segment name; false when no entry
            // matched.
            return validatedMessage;
        }

        private static bool ValidateValue(DataFilter filter, List<string> foundValues, List<object> foundElements, List<object> elementList, Message.Message message, bool caseSensitive, bool collectAllElements, SpecificationDefinition specificationDefinition)
        {
            bool validatedMessage = false;
            // A null Criteria becomes an empty string. The criteria are lowercased before
            // ReplaceHL7FieldMarkers runs on them with the message, so whatever that replacement
            // puts in is not lowercased here.
            var filterCriteria = filter.Criteria == null ? string.Empty : (caseSensitive ? filter.Criteria : filter.Criteria.ToLower());
            filterCriteria = new HL7FieldMarkerService().ReplaceHL7FieldMarkers(filterCriteria, message);

            // Elements are checked in order, and the loop stops at the first one that matches.
            // foundValues runs parallel to foundElements, and a missing or null value counts as an
            // empty string.
            for (int i = 0; i < foundElements.Count; i++)
            {
                // validate all element found
                object element = foundElements[i];
                string validationValue = foundValues.Count > i ? (caseSensitive ? foundValues[i] : foundValues[i]?.ToLower()) : String.Empty;

                if (validationValue == null)
                {
                    validationValue = String.Empty;
                }

                double numericValue, numericFilterValue;
                switch (filter.OperationType)
                {
                    case FilterOperationType.Equals:
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (validationValue == filterCriteria)
                            {
                                validatedMessage = true;
                            }
                        }
                        else
                        {
                            if (validationValue != filterCriteria)
                            {
                                validatedMessage = true;
                            }
                        }
                        break;
                    // The four ordering operations first try to read both sides as
                    // invariant-culture numbers that may carry thousands separators, e.g.
                    // "1,200.5" becomes 1200.5, so it is greater than "900". If either side fails
                    // to parse, they fall back to string.CompareTo, which compares
                    // culture-sensitively as text, so "10" sorts before "9x".
                    case FilterOperationType.GreaterThan:
                        if (double.TryParse(validationValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, 
                            System.Globalization.CultureInfo.InvariantCulture, out numericValue) && double.TryParse(filterCriteria, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                            System.Globalization.CultureInfo.InvariantCulture, out numericFilterValue))
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (numericValue > numericFilterValue)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                // IsNot is the exact negation of the Is test on the same parsed
                                // numbers; the string fallback below uses the complementary
                                // comparison.
                                if (!(numericValue > numericFilterValue))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        else
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (validationValue.CompareTo(filterCriteria) > 0)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if (validationValue.CompareTo(filterCriteria) <= 0)
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        break;
                    case FilterOperationType.GreaterThanOrEquals:
                        if (double.TryParse(validationValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                          System.Globalization.CultureInfo.InvariantCulture, out numericValue) && double.TryParse(filterCriteria, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                              System.Globalization.CultureInfo.InvariantCulture, out numericFilterValue))
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (numericValue >= numericFilterValue)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if (!(numericValue >= numericFilterValue))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        else
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (validationValue.CompareTo(filterCriteria) >= 0)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if ((validationValue.CompareTo(filterCriteria) < 0))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        break;
                    case FilterOperationType.LessThan:
                        if (double.TryParse(validationValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                          System.Globalization.CultureInfo.InvariantCulture, out numericValue) && double.TryParse(filterCriteria, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                             System.Globalization.CultureInfo.InvariantCulture, out numericFilterValue))
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (numericValue < numericFilterValue)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if (!(numericValue < numericFilterValue))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        else
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (validationValue.CompareTo(filterCriteria) < 0)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if ((validationValue.CompareTo(filterCriteria) >= 0))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        break;
                    case FilterOperationType.LessThanOrEquals:
                        if (double.TryParse(validationValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                          System.Globalization.CultureInfo.InvariantCulture, out numericValue) && double.TryParse(filterCriteria, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                             System.Globalization.CultureInfo.InvariantCulture, out numericFilterValue))
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (numericValue <= numericFilterValue)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if (!(numericValue <= numericFilterValue))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        else
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (validationValue.CompareTo(filterCriteria) <= 0)
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if ((validationValue.CompareTo(filterCriteria) > 0))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        break;
                    // Like is a plain substring test, e.g. criteria "23" matches "12345"; an empty
                    // criteria matches every value with Is.
                    case FilterOperationType.Like:
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (validationValue.Contains(filterCriteria))
                            {
                                validatedMessage = true;
                            }
                        }
                        else
                        {
                            if (!validationValue.Contains(filterCriteria))
                            {
                                validatedMessage = true;
                            }
                        }
                        break;
                    // Exists with Is matches the first element checked, whatever its value. A
                    // present element never satisfies Exists with IsNot, because that case
                    // succeeds only in ValidateMessage when nothing is found.
                    case FilterOperationType.Exists:
                        if (filter.IsType == FilterIsType.Is)
                        {
                            validatedMessage = true;
                        }
                        break;
                    // Empty tests the extracted string only; a null value was already turned into
                    // an empty string above.
                    case FilterOperationType.Empty:
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (string.IsNullOrEmpty(validationValue))
                            {
                                validatedMessage = true;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(validationValue))
                            {
                                validatedMessage = true;
                            }
                        }
                        break;
                    case FilterOperationType.Regex:
                        // The pattern keeps its case (\D is not \d); the match ignores the case when asked.
                        var pattern = caseSensitive ? filterCriteria : new HL7FieldMarkerService().ReplaceHL7FieldMarkers(filter.Criteria ?? string.Empty, message);
                        // The match is not anchored, so a pattern hits anywhere in the value
                        // unless it uses ^ and $. When matching is case-insensitive, the value is
                        // already lowercased and IgnoreCase covers the pattern's letters.
                        var options = caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (Regex.Match(validationValue, pattern, options).Success)
                            {
                                validatedMessage = true;
                            }
                        }
                        else
                        {
                            if (!Regex.Match(validationValue, pattern, options).Success)
                            {
                                validatedMessage = true;
                            }
                        }
                        break;
                    case FilterOperationType.In:
                        // In splits the criteria on commas without trimming and needs an exact
                        // match. "A,B" accepts "b" only when case-insensitive, while "A, B" holds
                        // " b" rather than "b". An empty criteria becomes a single empty entry, so
                        // only an empty value is in it.
                        var selectedValues = filterCriteria.Split(',');
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (selectedValues.Contains(validationValue))
                            {
                                validatedMessage = true;
                            }
                        }
                        else
                        {
                            if (!selectedValues.Contains(validationValue))
                            {
                                validatedMessage = true;
                            }
                        }
                        break;
                    case FilterOperationType.InTable:

                        // InTable reads the criteria as a table id in the specification. With no
                        // specification, an empty criteria or no table found, neither Is nor IsNot
                        // matches. When case-insensitive, the value given to EntryExists is
                        // already lowercased.
                        var tableMetadata = specificationDefinition != null && !string.IsNullOrEmpty(filterCriteria) ? specificationDefinition.GetTableMetadataById(filterCriteria) : null;
                        var table = tableMetadata != null ? tableMetadata.Table : null;

                        if (table != null)
                        {
                            if (filter.IsType == FilterIsType.Is)
                            {
                                if (table.EntryExists(validationValue, caseSensitive))
                                {
                                    validatedMessage = true;
                                }
                            }
                            else
                            {
                                if (!table.EntryExists(validationValue, caseSensitive))
                                {
                                    validatedMessage = true;
                                }
                            }
                        }
                        break;
                }

                // With collectAllElements every element checked is added, matched or not;
                // otherwise only the matching one is added. A null elementList adds nothing.
                if (validatedMessage | collectAllElements)
                {
                    elementList?.Add(element);
                }

                // validatedMessage is never reset inside the loop, so stopping here makes the
                // first match the result.
                if (validatedMessage)
                {
                    break;
                }
            }

            return validatedMessage;
        }
    }
}
