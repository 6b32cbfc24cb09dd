/*
 * Sorts HL7 messages by a list of DataOrder keys and keeps a parallel list of per-message element
 * rows in step with the new order. OrderMessages turns the enabled orders into a chain of
 * OrderBy/ThenBy calls. The key for each message comes from GetFilteredContent, which walks
 * segment, field, component and sub-component and turns the text into a number when it parses as
 * one. ContentComparer compares numbers numerically and ranks them ahead of other values. The Get*
 * helpers find the first segment occurrence and 1-based sub-parts, and rebuild field or component
 * text with HL7MessageWriter when it has sub-parts.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Almevan.Shared.HL7
{
    public class HL7MessageOrder
    {

        /// <summary>
        /// refElementList must hold one row per message, in messageList order. elementList comes
        /// back reordered to match the returned messages. It is a copy of refElementList when no
        /// sorting happens, and empty when the counts differ or an exception is caught.
        /// </summary>
        public static List<Message.Message> OrderMessages(List<DataOrder> dataOrderList, List<Message.Message> messageList, List<List<object>> refElementList, SpecificationDefinition specificationDefinition, out List<List<object>> elementList)
        {
            elementList = new List<List<object>>();
            List<Message.Message> outputMessageList = new List<Message.Message>();
            try
            {
                // Snapshot of the input order, needed later to move each element row from its old
                // index to its new one.
                List<Message.Message> beforeOrderingMessageList = messageList != null ? new List<Message.Message>(messageList) : new List<Message.Message>();
                List <DataOrder> filteredDataOrderList = new List<DataOrder>();
                bool isOrdered = false;
                if (dataOrderList != null)
                {
                    foreach (DataOrder dataOrder in dataOrderList)
                    {
                        if (dataOrder.Enabled && !string.IsNullOrEmpty(dataOrder.Segment))
                        {
                            // Orders are cloned so that rewriting Segment to the specification's
                            // SegmentId leaves the caller's objects unchanged; messages are then
                            // searched under that id.
                            DataOrder clonedDataOrder = new DataOrder(dataOrder);
                            SegmentDefinition segmentDefinition = specificationDefinition != null ? specificationDefinition.GetSegment(dataOrder.Segment) : null;
                            if (segmentDefinition != null && !string.IsNullOrEmpty(segmentDefinition.SegmentId) && segmentDefinition.SegmentId != dataOrder.Segment)
                            {
                                clonedDataOrder.Segment = segmentDefinition.SegmentId;
                            }
                            filteredDataOrderList.Add(clonedDataOrder);
                        }
                    }
                    // OrderBy is stable, so orders with equal Position keep their list order.
                    filteredDataOrderList = filteredDataOrderList.OrderBy(m => m.Position).ToList();
                }
                // With no usable order or no messages, the input list itself (possibly null) is
                // returned rather than a copy.
                if (filteredDataOrderList.Count > 0 && messageList != null && messageList.Count > 0)
                {
                    IOrderedEnumerable<Message.Message> tmpOrderedMessageList = null;
                    string firstOrderSegment = filteredDataOrderList[0].Segment;
                    int firstOrderField = filteredDataOrderList[0].Field;
                    int firstOrderComponent = filteredDataOrderList[0].Component;
                    int firstOrderSubComponent = filteredDataOrderList[0].SubComponent;

                    // The first order chooses OrderBy or OrderByDescending; each later order only
                    // breaks ties, through ThenBy or ThenByDescending.
                    if (filteredDataOrderList[0].OrderType == LogDataOrderType.Ascending)
                    {
                        tmpOrderedMessageList = messageList.OrderBy(m => GetFilteredContent(m, firstOrderSegment, firstOrderField, firstOrderComponent, firstOrderSubComponent), new ContentComparer());
                    }
                    else
                    {
                        tmpOrderedMessageList = messageList.OrderByDescending(m => GetFilteredContent(m, firstOrderSegment, firstOrderField, firstOrderComponent, firstOrderSubComponent), new ContentComparer());
                    }
                    for (int i = 1; i < filteredDataOrderList.Count; i++)
                    {
                        DataOrder dataOrder = filteredDataOrderList[i];
                        // The key selectors run only when ToList executes, so each lambda captures
                        // locals declared in its own iteration.
                        var filterSegment = dataOrder.Segment;
                        var filterField = dataOrder.Field;
                        var filterComponent = dataOrder.Component;
                        var filterSubComponent = dataOrder.SubComponent;
                        if (filteredDataOrderList[i].OrderType == LogDataOrderType.Ascending)
                        {
                            tmpOrderedMessageList = tmpOrderedMessageList.ThenBy(m => GetFilteredContent(m, filterSegment, filterField, filterComponent, filterSubComponent), new ContentComparer());
                        }
                        else
                        {
                            tmpOrderedMessageList = tmpOrderedMessageList.ThenByDescending(m => GetFilteredContent(m, filterSegment, filterField, filterComponent, filterSubComponent), new ContentComparer());
                        }
                    }
                    outputMessageList = tmpOrderedMessageList.ToList();
                    isOrdered = true;
                }
                else
                {
                    outputMessageList = messageList;
                }
                if (refElementList != null && refElementList.Count == beforeOrderingMessageList.Count)
                {
                    List<List<object>> tmpListLis = new List<List<object>>(refElementList);
                    int refElementListCount = tmpListLis.Count;
                    if (isOrdered)
                    {
                        // Maps each message to its sorted index. Example: input [A, B, C] sorted
                        // to [C, A, B] moves row 0 to index 1, row 1 to index 2 and row 2 to index
                        // 0. If two messages are equal as keys, Add throws; the catch logs it and
                        // the sorted messages are returned with an empty elementList.
                        var dic = new Dictionary<Message.Message, int>();
                        for (int i = 0; i < outputMessageList.Count; i++)
                        {
                            dic.Add(outputMessageList[i], i);
                        }
                        for (int i = 0; i < beforeOrderingMessageList.Count; i++)
                        {
                            int pos = dic[beforeOrderingMessageList[i]];
                            if (refElementListCount > pos)
                            {
                                tmpListLis[pos] = refElementList[i];
                            }
                        }
                    }
                    elementList = tmpListLis;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the caller gets whatever outputMessageList holds at
                // that point, which is an empty list if the failure came before sorting finished.
                ErrorUtil.LogError(ex);
            }
            return outputMessageList;
        }
     
        /// <summary>
        /// Returns null when the segment or field is missing, a double when the text parses as a
        /// number, and otherwise the text, with an empty string when no value was found.
        /// </summary>
        private static object GetFilteredContent(Message.Message message, string filterSegment, int filterField, int filterComponent, int filterSubComponent)
        {
            object result = null;

            Segment segment = GetSegment(message, filterSegment);
            if (segment == null) return null;

            Field field = GetField(segment, filterField);
            if (field == null) return null;

            // A component of 0 or less selects the whole field. A component or sub-component
            // number past the end falls back to the enclosing field or component text.
            if (filterComponent <= 0)
            {
                result = GetFieldContent(message, field);
            }
            else
            {
                Component component = GetComponent(field, filterComponent);
                if (component == null) result = GetFieldContent(message, field);
                else if (filterSubComponent <= 0) result = GetComponentContent(message, component);
                else
                {
                    SubComponent subComponent = GetSubComponent(component, filterSubComponent);
                    if (subComponent == null) result = GetComponentContent(message, component);
                    else result = subComponent.Value;
                }
            }

            double resultNum;

            // Parsed with the invariant culture, so "1,234.5" becomes 1234.5 and " -2e3 " becomes
            // -2000. This makes "10" sort after "9" instead of before it, as it would as text.
            if (result != null && double.TryParse(
                result.ToString(),
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite
                | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint
                | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                CultureInfo.InvariantCulture,
                out resultNum))
            {
                return resultNum;
            }

            if (result == null) result = string.Empty; // return empty string when nothing is found

            return result;
        }

        private class ContentComparer : IComparer<object>
        {
            /// <summary>
            /// Doubles sort before everything else. Other values go to the default comparer, which
            /// puts null before any non-null value. Ascending keys 10, "abc", 2.5 and null
            /// therefore end up as 2.5, 10, null, "abc".
            /// </summary>
            public int Compare(object x, object y)
            {
                if (x is double && y is double) return ((double)x).CompareTo((double)y);
                if (x is double) return -1;
                if (y is double) return 1;
                return Comparer<object>.Default.Compare(x, y);
            }
        }

        private static Segment GetSegment(Message.Message message, string segmentName)
        {
            // Only the first occurrence of the segment is used for ordering.
            List<Segment> segments = message.GetSegment(segmentName, false);
            if (segments != null && segments.Count > 0 && segments[0].Value != null)
            {
                // Ensure that the segment is processed in HL7MessageReader
                Segment currentSegment = segments[0];
                HL7MessageReader.ProcessSegment(currentSegment, currentSegment.Value,
                    message.FieldDelimiter, message.ComponentDelimiter,
                    message.RepeatDelimiter, message.SubComponentDelimiter, message.EscapeDelimiter);
            }
            return segments != null && segments.Count > 0 ? segments[0] : null;
        }

        private static Field GetField(Segment segment, int fieldIndex)
        {
            if (segment != null)
            {
                List<Field> fields = segment.GetFieldById(fieldIndex);
                return fields != null && fields.Count > 0 ? fields[0] : null;
            }
            return null;
        }

        private static Component GetComponent(Field field, int componentIndex)
        {
            // componentIndex is 1-based. GetFilteredContent only passes values above zero, and the
            // Count check keeps index - 1 in range.
            if (field != null && field.Components != null && field.Components.Count >= componentIndex) return field.Components[componentIndex - 1];
            return null;
        }

        private static SubComponent GetSubComponent(Component component, int subComponentIndex)
        {
            if (component != null && component.SubComponents != null && component.SubComponents.Count >= subComponentIndex) return component.SubComponents[subComponentIndex - 1];
            return null;
        }

        private static string GetFieldContent(Message.Message message, Field field)
        {
            // When the field has components, its text is rebuilt with HL7MessageWriter; otherwise
            // the raw Value is used. A null field gives an empty string.
            return field != null ?
                field.Components != null && field.Components.Count > 0 ?
                        HL7MessageWriter.WriteField(field, message.FieldDelimiter, message.CharacterEncoding) :
                        field.Value : string.Empty;
        }

        private static string GetComponentContent(Message.Message message, Component component)
        {
            // When the component has sub-components, its text is rebuilt with HL7MessageWriter;
            // otherwise its raw Value is used.
            return component != null ?
                component.SubComponents != null && component.SubComponents.Count > 0 ?
                        HL7MessageWriter.WriteComponent(component, message.CharacterEncoding) :
                        component.Value : string.Empty;
        }
    }
}
