/*
 * Collects DataDistributionValue items for a set of fields and expands them into rows of
 * DataDistributionEntry. GetSpecificValue binds values to segment instances, and
 * AddAndUpdateRelativeValue keeps repeated values aligned by field index. GetAllPossibleEntries
 * groups values by field and builds every combination that picks one value per field while keeping
 * each segment name bound to one instance. It then multiplies each combination into rows with
 * CreateEntries, one row per repetition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DataDistributionGroupValue
    {
        /// <summary>
        /// Copy of the Values list as it stood at construction; because it is a separate list,
        /// later additions to Values do not appear in it.
        /// </summary>
        private List<DataDistributionValue> _initialValues;

        public DataDistributionGroupValue()
        {
            this.Values = new List<DataDistributionValue>();
            _initialValues = new List<DataDistributionValue>(this.Values);
        }

        /// <summary>
        /// Adds one unbound value per field, in the given order; a null list yields an empty group.
        /// </summary>
        public DataDistributionGroupValue(IList<DataDistributionFieldModel> dataDistributionFields)
            : this()
        {
            if (dataDistributionFields != null)
            {
                foreach (var field in dataDistributionFields)
                {
                    this.Values.Add(new DataDistributionValue(field));
                }
            }

            _initialValues = new List<DataDistributionValue>(this.Values);
        }

        public List<DataDistributionValue> Values { get; set; }

        /// <summary>
        /// Returns the first value of the field that is unbound or already bound to segment. An
        /// unbound match gets bound to segment, and with no match a new bound value is added.
        /// Example: one unbound value for field F, called with segment A, is bound to A; a later
        /// call with segment B adds a second value bound to B. Returns null only when Values is
        /// null.
        /// </summary>
        public DataDistributionValue GetSpecificValue(DataDistributionFieldModel dataDistributionField, Segment segment)
        {
            if (this.Values != null)
            {
                var specificValue = this.Values.Where(v => v.DataDistributionField == dataDistributionField && (v.SegmentInstance == null || v.SegmentInstance == segment)).FirstOrDefault();

                if (specificValue == null)
                {
                    specificValue = new DataDistributionValue(dataDistributionField);
                    specificValue.SegmentInstance = segment;
                    this.Values.Add(specificValue);
                }
                else if (specificValue.SegmentInstance == null)
                {
                    specificValue.SegmentInstance = segment;
                }

                return specificValue;
            }

            return null;
        }

        /// <summary>
        /// Brings every value that shares identifier's segment, field and segment instance onto one
        /// sorted list of field indexes, padding Values with null at each inserted index so Values
        /// and FieldIndex stay parallel. It then writes value at the position of indexOfField in
        /// identifier. Example: FieldIndex [1,3] and [2] with indexOfField 3 give [1,2,3]; the
        /// values become [a,null,b] and [null,x,null], and position 2 is written.
        /// </summary>
        public void AddAndUpdateRelativeValue(DataDistributionValue identifier, int indexOfField, string value)
        {
            if (this.Values != null)
            {
                // Deferred query that both loops below enumerate again; it yields the same items
                // each time because Values is not changed in between.
                var values = this.Values.Where(i => i.Segment == identifier.Segment && i.Field == identifier.Field && i.SegmentInstance == identifier.SegmentInstance);

                var fieldIndexes = new List<int>() { indexOfField };

                foreach (var savedValue in values)
                {
                    if (savedValue.FieldIndex != null)
                    {
                        fieldIndexes = fieldIndexes.Union(savedValue.FieldIndex).ToList();
                    }
                }

                fieldIndexes = fieldIndexes.OrderBy(p => p).ToList();

                int indexToUpdate = -1;

                foreach (var savedValue in values)
                {
                    for (int i = 0; i < fieldIndexes.Count; i++)
                    {
                        // Inserting at i keeps the lists ascending as long as each FieldIndex is
                        // already ascending, which this method maintains.
                        if (!savedValue.FieldIndex.Contains(fieldIndexes[i]))
                        {
                            if (savedValue.FieldIndex.Count <= i)
                            {
                                savedValue.Values.Add(null);
                                savedValue.FieldIndex.Add(fieldIndexes[i]);
                            }
                            else
                            {
                                savedValue.Values.Insert(i, null);
                                savedValue.FieldIndex.Insert(i, fieldIndexes[i]);
                            }
                        }

                        if (fieldIndexes[i] == indexOfField)
                        {
                            indexToUpdate = i;
                        }
                    }
                }

                // With no matching values, indexToUpdate stays -1 and nothing is written.
                if (indexToUpdate >= 0 && identifier.Values.Count > indexToUpdate)
                {
                    identifier.Values[indexToUpdate] = value;
                }
            }

        }

        public List<DataDistributionEntry> GetAllPossibleEntries()
        {
            var entries = new List<DataDistributionEntry>();

            if (this.Values != null)
            {
                // ToLookup keeps the order in which fields are first seen, so the slot positions
                // in each entry follow that order.
                var allCombinaisons = CreateAllCombinaisonBySegment(this.Values.ToLookup(p => p.DataDistributionField, p => p).Select(p => p.ToList()).ToList());

                foreach (var version in allCombinaisons)
                {
                    // Values with the same segment name and field number form one group, and their
                    // repetitions are spread over rows together. The key is the segment name
                    // followed by the number, so "PID" and 3 give "PID3".
                    var valuesBySegmentAndField = version.ToLookup(p => p.Segment + p.Field.ToString(), p => p);
                    var entryBySegmentAndField = new List<DataDistributionEntry>();

                    foreach (var valuesList in valuesBySegmentAndField)
                    {
                        if (valuesList.Count() > 0)
                        {
                            // Each group multiplies the rows built so far, so groups of 2 and 3
                            // repetitions yield 6 entries for the version.
                            entryBySegmentAndField = CreateEntries(entryBySegmentAndField, version, valuesList.ToList());
                        }
                    }

                    entries.AddRange(entryBySegmentAndField);
                }
            }

            return entries;
        }

        /// <summary>
        /// Produces existingEntries.Count times n rows, or n rows when there are none, where n is
        /// the repetition count of the group's first value. Row i takes repetition i of every value
        /// in the group, or null where a value has fewer, and writes it at that value's position in
        /// allValues.
        /// </summary>
        private List<DataDistributionEntry> CreateEntries(List<DataDistributionEntry> existingEntries, List<DataDistributionValue> allValues, List<DataDistributionValue> valuesList)
        {
            List<DataDistributionEntry> entries = new List<DataDistributionEntry>();

            if (valuesList != null && valuesList.Count > 0)
            {
                // An empty first value gets a null added to its own Values list, where it stays,
                // so the group still yields one row.
                if (valuesList[0].Values.Count == 0)
                {
                    valuesList[0].Values.Add(null);
                }

                for (int i = 0; i < valuesList[0].Values.Count; i++)
                {
                    List<DataDistributionEntry> currentLoopEntries = new List<DataDistributionEntry>();

                    if (existingEntries.Count > 0)
                    {
                        for (int j = 0; j < existingEntries.Count; j++)
                        {
                            // The first pass fills the existing rows in place, and later passes
                            // fill copies of them.
                            if (i == 0)
                            {
                                currentLoopEntries.Add(existingEntries[j]);
                            }
                            else
                            {
                                var newEntry = new DataDistributionEntry(existingEntries[j]);
                                currentLoopEntries.Add(newEntry);
                            }
                        }
                    }
                    else
                    {
                        var newEntry = new DataDistributionEntry(allValues.Count);
                        currentLoopEntries.Add(newEntry);
                    }

                    for (int k = 0; k < valuesList.Count; k++)
                    {
                        var value = valuesList[k];
                        var index = allValues.IndexOf(value);

                        for (int l = 0; l < currentLoopEntries.Count; l++)
                        {
                            currentLoopEntries[l].Values[index] = value.Values.Count > i ? value.Values[i] : null;
                        }
                    }

                    entries.AddRange(currentLoopEntries);
                }
            }

            return entries;
        }

        #region - Static methods -
        /// <summary>
        /// Returns one list per combination, each picking one value per field; an empty input gives
        /// an empty result. Example: fields A and B of one segment, each with instances P1 and P2,
        /// plus a field C with one instance, yield 2 combinations rather than 4, because A and B
        /// must share an instance.
        /// </summary>
        private static List<List<DataDistributionValue>> CreateAllCombinaisonBySegment(List<List<DataDistributionValue>> data)
        {
            List<List<DataDistributionValue>> result = new List<List<DataDistributionValue>>();

            if (data.Count > 0)
            {
                CreateAllCombinaisonBySegment(new DataDistributionValue[data.Count], 0, data, new Dictionary<string, Segment>(), ref result);
            }

            return result;
        }

        private static void CreateAllCombinaisonBySegment(DataDistributionValue[] current, int index, List<List<DataDistributionValue>> data, Dictionary<string, Segment> usedSegments, ref List<List<DataDistributionValue>> result)
        {
            // Keeps values whose segment name is not bound yet, or is bound to this value's
            // instance.
            List<DataDistributionValue> currentList = new List<DataDistributionValue>(data[index].Where(v => !usedSegments.ContainsKey(v.Segment) || usedSegments[v.Segment] == v.SegmentInstance));

            // When every value is excluded, a new empty value for the field is used so the
            // combination still fills this slot; it is not added to Values.
            if (currentList.Count == 0 && data[index].Count > 0)
            {
                var newValue = new DataDistributionValue(data[index][0].DataDistributionField);
                currentList.Add(newValue);
            }

            foreach (DataDistributionValue val in currentList)
            {
                var newUsedSegments = usedSegments;

                if (!usedSegments.ContainsKey(val.Segment))
                {
                    // The dictionary is copied before the binding is added, so only deeper
                    // recursion for this choice sees it, not the other candidates at this index.
                    newUsedSegments = new Dictionary<string, Segment>(usedSegments);

                    // Edit newUsedSegments
                    newUsedSegments.Add(val.Segment, val.SegmentInstance);
                }

                current[index] = val;

                // current is reused across branches, so each finished combination is copied into
                // result.
                if (index >= (data.Count - 1))
                {
                    //create of the combination
                    result.Add(new List<DataDistributionValue>(current));
                }
                else
                {
                    // Recursively handle the next index
                    CreateAllCombinaisonBySegment(current, (index + 1), data, newUsedSegments, ref result);
                }
            }
        }
        #endregion
    }
}
