/*
 * Groups de-identification field identifiers and keeps the value lists of identifiers that share a
 * name aligned by field index. The identifier list is created on first read of Identifiers.
 * AddAndUpdateRelativeValue pads every same-named identifier so that its FieldIndexes, elements,
 * original values and processed values line up on one sorted set of indexes. It then writes the
 * new values into the given identifier at the resulting position. Equality and hashing look only
 * at identifier names and processed values, which are the same data
 * DeIdentificationValueDictionaryProvider writes for a group.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Entity.DeIdentification
{
    public class DeIdentificationFieldGroupIdentifierBase
    {
        private List<DeIdentificationFieldIdentifierBase> _identifiers = null;

        public List<DeIdentificationFieldIdentifierBase> Identifiers
        {
            get
            {
                if (_identifiers == null)
                {
                    _identifiers = new List<DeIdentificationFieldIdentifierBase>();
                }

                return _identifiers;
            }
            set => _identifiers = value;
        }

        /// <summary>
        /// Reads the backing field first so the check doesn't create an empty list; it is false
        /// both before Identifiers is first read and when the list is empty.
        /// </summary>
        public bool ContainsIdentifier => _identifiers != null && Identifiers.Count > 0;        

        /// <summary>
        /// Keeps same-named identifiers parallel: after this call each of them holds one slot per
        /// field index seen by any of them, with null placeholders where it had no value.
        /// </summary>
        public virtual void AddAndUpdateRelativeValue(DeIdentificationFieldIdentifierBase identifier, int indexOfField,
            object originalElement, object element, string originalValue, string processedValue)
        {
            if (Identifiers == null)
            {
                return;
            }

            // Deferred query: each foreach below evaluates it again, matching identifiers whose
            // field EqualName accepts the new identifier's Name.
            var relativeIdentifiers = Identifiers.Where(i => i.DeIdentificationField.EqualName(identifier.Name));

            // Starts the union with the new index so it has a slot even when no existing
            // identifier covers it; the HashSet and Union drop duplicates.
            IEnumerable<int> allFieldIndexes = new HashSet<int>(new List<int> { indexOfField });
            foreach (var item in relativeIdentifiers)
            {
                allFieldIndexes = allFieldIndexes.Union(item.FieldIndexes);
            }

            // Example: one identifier has FieldIndexes [1, 5] and indexOfField is 3, so this list
            // is [1, 3, 5].
            var allIndexesOrdered = allFieldIndexes.OrderBy(p => p).ToList();
            var indexOfFieldAfterInsertion = -1;
            // Walks each identifier against the sorted union, so each identifier's FieldIndexes
            // must already be ascending for the insert positions to keep its four lists parallel.
            foreach (var item in relativeIdentifiers)
            {
                for (var i = 0; i < allIndexesOrdered.Count; i++)
                {
                    if (!item.FieldIndexes.Contains(allIndexesOrdered[i]))
                    {
                        // Appends when position i is past the end and inserts otherwise. For [1,
                        // 5] against [1, 3, 5], index 3 is missing at i = 1 and Count 2 > 1, so
                        // nulls go in at 1. For [1] against [1, 4], Count 1 <= 1, so they are
                        // appended.
                        if (item.FieldIndexes.Count <= i)
                        {
                            item.AddNullElement();
                            item.OriginalValues.Add(null);
                            item.ProcessedValues.Add(null);
                            item.FieldIndexes.Add(allIndexesOrdered[i]);
                        }
                        else
                        {
                            item.InsertNullElement(i);
                            item.OriginalValues.Insert(i, null);
                            item.ProcessedValues.Insert(i, null);
                            item.FieldIndexes.Insert(i, allIndexesOrdered[i]);
                        }
                    }

                    // Every identifier walks the same sorted list, so this position is the same
                    // for all of them; it stays -1 when no identifier matched the name.
                    if (allIndexesOrdered[i] == indexOfField)
                    {
                        indexOfFieldAfterInsertion = i;
                    }
                }
            }

            // The length checks hold when the given identifier was itself padded by the loop
            // above; otherwise its values are not written.
            if (indexOfFieldAfterInsertion >= 0 
                && identifier.OriginalValues.Count > indexOfFieldAfterInsertion
                && identifier.ProcessedValues.Count > indexOfFieldAfterInsertion)
            {
                identifier.InsertElement(indexOfFieldAfterInsertion, originalElement, element);
                identifier.OriginalValues[indexOfFieldAfterInsertion] = originalValue;
                identifier.ProcessedValues[indexOfFieldAfterInsertion] = processedValue;
            }
        }

        /// <summary>
        /// Two groups are equal when they have the same identifier names with the same counts per
        /// name, and when, for each name, the processed values at each position pass
        /// CompareSimilar.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is DeIdentificationFieldGroupIdentifierBase other))
            {
                return false;
            }

            //If one is null and not the other they aren't equal
            if ((Identifiers == null) != (other.Identifiers == null))
            {
                return false;
            }

            //If both are null return true
            if (Identifiers == null && other.Identifiers == null)
            {
                return true;
            }
            
            // With equal totals, and the same count for each name of this group checked below, the
            // other group can hold no name this one lacks.
            if (Identifiers.Count != other.Identifiers.Count)
            {
                return false;
            }

            //Make a lookup for this object
            var lookup = Identifiers.ToLookup(p => p.DeIdentificationField.NameForComparison, p => p);

            //Make a lookup for the object to compare
            var otherLookup = other.Identifiers.ToLookup(p => p.DeIdentificationField.NameForComparison, p => p);

            //Loop through first lookup
            foreach (var item in lookup)
            {
                //Build processed values for this object to compare
                var processedValuesList = new List<List<string>>();
                // Gathers values column-wise across same-named identifiers: with ProcessedValues
                // [x, y] and [z] the list becomes [[x, z], [y]].
                var otherProcessedValuesList = new List<List<string>>();

                //Get the equivalent in the other lookup
                IEnumerable<DeIdentificationFieldIdentifierBase> otherIdentifiers = otherLookup.Contains(item.Key) ? otherLookup[item.Key]: null;

                //If the identifiers to compare are not of the same size then they aren't equal
                if (otherIdentifiers == null || item.Count() != otherIdentifiers.Count())
                {
                    return false;
                }

                //loop through identifiers with the same name
                for (var i = 0; i < item.Count(); i++)
                {
                    var id = item.ElementAt(i);
                    var idToCompare = otherIdentifiers.ElementAt(i);

                    if (idToCompare == null)
                    {
                        return false;
                    }

                    //Get the max number of values from both identifiers
                    var max = id.ProcessedValues.Count > idToCompare.ProcessedValues.Count ? id.ProcessedValues.Count : idToCompare.ProcessedValues.Count;
                    for (var valueIndex = 0; valueIndex < max; valueIndex++)
                    {
                        if (id.ProcessedValues.Count > valueIndex)
                        {
                            if (processedValuesList.Count <= valueIndex)
                            {
                                processedValuesList.Add(new List<string>());
                            }
                            processedValuesList[valueIndex].Add(id.ProcessedValues[valueIndex]);
                        }

                        if (idToCompare.ProcessedValues.Count > valueIndex)
                        {
                            if (otherProcessedValuesList.Count <= valueIndex)
                            {
                                otherProcessedValuesList.Add(new List<string>());
                            }
                            otherProcessedValuesList[valueIndex].Add(idToCompare.ProcessedValues[valueIndex]);
                        }

                    }
                }

                // Any name whose value columns fail CompareSimilar makes the groups unequal.
                if (!processedValuesList.CompareSimilar(otherProcessedValuesList))
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// XOR ignores the order of identifiers; two identifiers with the same name cancel each
        /// other out.
        /// </summary>
        public override int GetHashCode()
        {
            if (Identifiers == null)
            {
                return 0;
            }

            // Equals compares the names of the identifiers exactly (their values only by similarity): hash the names.
            var integerHash = 0;
            foreach (var name in Identifiers)
            {
                if (name != null)
                {
                    integerHash ^= name.DeIdentificationField.NameForComparison.GetHashCode();
                }
            }

            return integerHash;
        }
    }
}
