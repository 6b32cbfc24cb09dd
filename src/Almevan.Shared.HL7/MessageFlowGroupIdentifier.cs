/*
 * Locates values in an HL7 message by segment, field, component and subcomponent, and compares
 * sets of such identified values. MessageFlowGroupIdentifier keeps MessageIdentifier items whose
 * FieldIndex and Values lists are edited in parallel. AddAndUpdateRelativeValue aligns those lists
 * across every item sharing a segment and field before writing one value. Equals matches items by
 * position within a segment and field and compares their values column by column. GetHashCode
 * combines item hashes so list order does not matter.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    public class MessageFlowIdentificationField
    {
        public string Segment { get; set; }
        public int Field { get; set; }
        public int Component { get; set; }
        public int SubComponent { get; set; }

    }
    public class MessageFlowGroupIdentifier
    {
        /// <summary>
        /// Starts with an empty list, so ContainsIdentifier is false until items are added; the
        /// setter still allows null.
        /// </summary>
        public MessageFlowGroupIdentifier()
        {
            Identifiers = new List<MessageIdentifier>();
        }
        public List<MessageIdentifier> Identifiers { get; set; }
        public bool ContainsIdentifier
        {
            get { return Identifiers != null && Identifiers.Count > 0; }
        }
        /// <summary>
        /// Builds the sorted union of indexOfField and the FieldIndex lists of every item with the
        /// same Segment and Field. It then inserts each missing index, with a null value, so all
        /// those items hold the same indices. Example: FieldIndex [1, 3] with Values ['a', 'c'] and
        /// indexOfField 2 gives [1, 2, 3] and ['a', null, 'c'], target position 1. Positions line
        /// up only if each FieldIndex is already ascending.
        /// </summary>
        public void AddAndUpdateRelativeValue(MessageIdentifier identifier, int indexOfField, string value)
        {
            if (Identifiers != null)
            {
                // A deferred query, re-evaluated by each loop below; identifier itself is padded
                // only if it is one of the Identifiers.
                var relativeIdentifiers = Identifiers.Where(i => i.Segment == identifier.Segment && i.Field == identifier.Field);
                var fieldsIndexs = new List<int> { indexOfField };
                foreach (var eachIdentifier in relativeIdentifiers)
                {
                    if (eachIdentifier.FieldIndex != null)
                        fieldsIndexs = fieldsIndexs.Union(eachIdentifier.FieldIndex).ToList();
                }
                fieldsIndexs = fieldsIndexs.OrderBy(p => p).ToList();

                // Stays -1 when no matching item has a FieldIndex list, and then no value is
                // written.
                int targetInsertedIndex = -1;
                foreach (var identifierscurrently in relativeIdentifiers)
                {
                    if (identifierscurrently.FieldIndex == null)
                        continue;
                    for (int i = 0; i < fieldsIndexs.Count; i++)
                    {
                        if (!identifierscurrently.FieldIndex.Contains(fieldsIndexs[i]))
                        {
                            if (identifierscurrently.FieldIndex.Count <= i)
                            {
                                identifierscurrently.Values.Add(null);
                                identifierscurrently.FieldIndex.Add(fieldsIndexs[i]);
                            }
                            else
                            {
                                identifierscurrently.Values.Insert(i, null);
                                identifierscurrently.FieldIndex.Insert(i, fieldsIndexs[i]);
                            }
                        }
                        if (fieldsIndexs[i] == indexOfField)
                        {
                            targetInsertedIndex = i;
                        }
                    }
                }

                // value is written only when identifier already has a slot at the target position;
                // identifier is never added to Identifiers here.
                if (targetInsertedIndex >= 0 && identifier.Values.Count > targetInsertedIndex)
                {
                    identifier.Values[targetInsertedIndex] = value;
                }
            }
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            MessageFlowGroupIdentifier messageFlowGroupIdentifier = obj as MessageFlowGroupIdentifier;

            if (messageFlowGroupIdentifier == null)
                return false;

            // One side null and the other not counts as unequal, even against an empty list; both
            // null falls through to true.
            if ((Identifiers == null && messageFlowGroupIdentifier.Identifiers != null) || (Identifiers != null && messageFlowGroupIdentifier.Identifiers == null))
                return false;

            if (Identifiers != null && messageFlowGroupIdentifier.Identifiers != null)
            {
                if (Identifiers.Count != messageFlowGroupIdentifier.Identifiers.Count)
                    return false;

                // Keys join Segment and Field as text, e.g. 'PID' and 3 give 'PID3'. Totals match
                // and each container key needs an external group of equal size, so the external
                // side cannot hold keys the container lacks.
                var containerIdentifiers = Identifiers.ToLookup(p => p.Segment + p.Field.ToString(), p => p);
                var externalIdentifiers = messageFlowGroupIdentifier.Identifiers.ToLookup(p => p.Segment + p.Field.ToString(), p => p);
                foreach (var groupingContainerIdentifiers in containerIdentifiers)
                {
                    // Column j gathers Values[j] from every item under this key, so values are
                    // compared by position across components; shorter value lists add only to the
                    // columns they reach.
                    var valuesContainerIdentifiers = new List<List<string>>();
                    var valuesExternalIdentifiers = new List<List<string>>();

                    var externalIdentifier = externalIdentifiers.Contains(groupingContainerIdentifiers.Key) ? externalIdentifiers[groupingContainerIdentifiers.Key] : null;

                    if (externalIdentifier == null || groupingContainerIdentifiers.Count() != externalIdentifier.Count())
                        return false;

                    for (int i = 0; i < groupingContainerIdentifiers.Count(); i++)
                    {
                        var currentContainerIdentifier = groupingContainerIdentifiers.ElementAt(i);
                        // The counterpart is found by exact segment, field, component and
                        // subcomponent, so both column sets are built in container order whatever
                        // the external order.
                        var currentExternalIdentifier = externalIdentifier.Where(candidate =>
                                                                                        candidate.Segment == currentContainerIdentifier.Segment &&
                                                                                        candidate.Field == currentContainerIdentifier.Field &&
                                                                                        candidate.Component == currentContainerIdentifier.Component &&
                                                                                        candidate.SubComponent == currentContainerIdentifier.SubComponent).FirstOrDefault();
                        if (currentExternalIdentifier == null)
                            return false;

                        int greaterNumberOfValues = currentContainerIdentifier.Values.Count > currentExternalIdentifier.Values.Count ? currentContainerIdentifier.Values.Count : currentExternalIdentifier.Values.Count;
                        for (int j = 0; j < greaterNumberOfValues; j++)
                        {
                            if (currentContainerIdentifier.Values.Count > j)
                            {
                                if (valuesContainerIdentifiers.Count <= j)
                                    valuesContainerIdentifiers.Add(new List<string>());

                                valuesContainerIdentifiers[j].Add(currentContainerIdentifier.Values[j]);
                            }
                            if (currentExternalIdentifier.Values.Count > j)
                            {
                                if (valuesExternalIdentifiers.Count <= j)
                                    valuesExternalIdentifiers.Add(new List<string>());

                                valuesExternalIdentifiers[j].Add(currentExternalIdentifier.Values[j]);
                            }
                        }
                    }

                    if (!CollectionUtil.CompareSimilar(valuesContainerIdentifiers, valuesExternalIdentifiers))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// XOR keeps the result independent of list order; null items are skipped, two items with
        /// equal hashes cancel to zero, and a null list gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (Identifiers != null)
            {
                int ret = 0;
                foreach (MessageIdentifier iden in Identifiers)
                {
                    if (iden != null)
                    {
                        ret = ret ^ iden.GetHashCode();
                    }
                }
                return ret;
            }
            return 0;
        }

    }
}
