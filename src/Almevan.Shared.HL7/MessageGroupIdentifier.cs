/*
 * Holds a set of HL7 message identifiers, each a segment, field, component and subcomponent
 * position with a list of values, and treats two such sets as equal by their values.
 * AddAndUpdateRelativeValue keeps the parallel FieldIndex and Values lists of identifiers sharing
 * a segment and field aligned, so slot i means the same field index in each of them. Equals groups
 * identifiers by segment and field, regroups their values by slot, and hands the regrouped lists
 * to CollectionUtil.CompareSimilar. GetHashCode uses XOR, so the order of identifiers does not
 * change it. GetMessageID builds a readable text of positions and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
	public class MessageGroupIdentifier
	{
		public MessageGroupIdentifier()
		{
			this.Identifiers = new List<MessageIdentifier>();
		}

		public List<MessageIdentifier> Identifiers { get; set; }

		public bool ContainsIdentifier
		{
			get { return this.Identifiers != null && this.Identifiers.Count > 0; }
		}

		public void AddAndUpdateRelativeValue(MessageIdentifier identifier, int indexOfField, string value)
		{
			if (this.Identifiers != null)
			{
				// Where is lazy, so each foreach below runs the filter again; the list changes
				// inside the loops leave Segment and Field alone, so both loops see the same
				// matches.
				var identifiersWithSameSegmentAndField = this.Identifiers.Where((i) => i.Segment == identifier.Segment && i.Field == identifier.Field);
				List<int> allFieldIndices = new List<int>() { indexOfField };
				foreach (var matchingIdentifier in identifiersWithSameSegmentAndField)
				{
					if (matchingIdentifier.FieldIndex != null)
					{
						allFieldIndices = allFieldIndices.Union(matchingIdentifier.FieldIndex).ToList();
					}
				}
				// Example: indexOfField 3 and a match with FieldIndex [1,5] give the union
				// [3,1,5], sorted to [1,3,5].
				allFieldIndices = allFieldIndices.OrderBy(p => p).ToList();

				int index = -1;
				foreach (var matchingIdentifier in identifiersWithSameSegmentAndField)
				{
					// Missing indices are added at their sorted position with a null value, so
					// FieldIndex stays sorted and Values stays parallel: [1,5] with values [a,b]
					// becomes [1,3,5] with [a,null,b].
					for (int i = 0; i < allFieldIndices.Count; i++)
					{
						if (!matchingIdentifier.FieldIndex.Contains(allFieldIndices[i]))
						{
							if (matchingIdentifier.FieldIndex.Count <= i)
							{
								matchingIdentifier.Values.Add(null);
								matchingIdentifier.FieldIndex.Add(allFieldIndices[i]);
							}
							else
							{
								matchingIdentifier.Values.Insert(i, null);
								matchingIdentifier.FieldIndex.Insert(i, allFieldIndices[i]);
							}
						}
						// index ends as the slot of indexOfField in the sorted union, and stays -1
						// when nothing matches.
						if (allFieldIndices[i] == indexOfField)
						{
							index = i;
						}
					}
				}

				// The value is written only when the given identifier already has that slot;
				// otherwise nothing is stored.
				if (index >= 0 && identifier.Values.Count > index)
				{
					identifier.Values[index] = value;
				}
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			MessageGroupIdentifier identifierGroup = obj as MessageGroupIdentifier;
			if (identifierGroup == null)
				return false;

			if ((Identifiers == null && identifierGroup.Identifiers != null) ||
				(Identifiers != null && identifierGroup.Identifiers == null))
			{
				return false;
			}

			if (Identifiers != null && identifierGroup.Identifiers != null)
			{
				// Check them and reduce all similar to one single identifier group
				if (Identifiers.Count != identifierGroup.Identifiers.Count)
				{
					return false;
				}

				// The key is the segment text followed by the field number, so identifiers are
				// bucketed per segment and field.
				var thisLookup = Identifiers.ToLookup(p => p.Segment + p.Field.ToString(), p => p);
				var otherLookup = identifierGroup.Identifiers.ToLookup(p => p.Segment + p.Field.ToString(), p => p);

				// For each identifier of this one
				foreach (var identifierGroupedBySegment in thisLookup)
				{
					// Get symmetrical values with the same index, make a list of them and then compare them
					List<List<string>> thisList = new List<List<string>>();
					List<List<string>> otherList = new List<List<string>>();
					IEnumerable<MessageIdentifier> otherIdentifiersList = (otherLookup.Contains(identifierGroupedBySegment.Key)) ? otherLookup[identifierGroupedBySegment.Key] : null;
					if (otherIdentifiersList == null || identifierGroupedBySegment.Count() != otherIdentifiersList.Count())
					{
						return false;
					}
					for (int i = 0; i < identifierGroupedBySegment.Count(); i++)
					{
						var identifier = identifierGroupedBySegment.ElementAt(i);
						// The counterpart must sit at the same full position; the first such
						// candidate is used.
						var otherIdentifier = otherIdentifiersList.Where((candidate) => candidate.Segment == identifier.Segment && candidate.Field == identifier.Field && candidate.Component == identifier.Component && candidate.SubComponent == identifier.SubComponent).FirstOrDefault();
						if (otherIdentifier == null)
						{
							return false;
						}
						// Values are regrouped by slot: identifiers with [a,b] and [c] give
						// thisList [[a,c],[b]], and a shorter list simply adds nothing to the
						// later slots.
						int maxLenght = identifier.Values.Count > otherIdentifier.Values.Count ? identifier.Values.Count : otherIdentifier.Values.Count;
						for (int j = 0; j < maxLenght; j++)
						{
							if (identifier.Values.Count > j)
							{
								if (thisList.Count <= j)
								{
									thisList.Add(new List<string>());
								}
								thisList[j].Add(identifier.Values[j]);
							}

							if (otherIdentifier.Values.Count > j)
							{
								if (otherList.Count <= j)
								{
									otherList.Add(new List<string>());
								}
								otherList[j].Add(otherIdentifier.Values[j]);
							}
						}
					}

					// A single bucket whose regrouped values fail the comparison makes the groups
					// unequal.
					if (!Almevan.Shared.Util.CollectionUtil.CompareSimilar(thisList, otherList))
					{
						return false;
					}
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			// Null entries are skipped, and the XOR result does not depend on their order.
			if (Identifiers == null)
				return 0;
			
			int result = 0;
			foreach (MessageIdentifier identifier in Identifiers)
			{
				if (identifier != null)
				{
					result = result ^ identifier.GetHashCode();
				}
			}
			return result;
		}

		public string GetMessageID()
		{
			List<string> identifierList = new List<string>();
			if (ContainsIdentifier)
			{
				foreach (MessageIdentifier identifier in Identifiers)
				{
					string pos = HL7Util.GetPositionFromSubComponent(identifier.Segment, identifier.Field, identifier.Component, identifier.SubComponent);
					// The values are joined with no separator; null entries add nothing.
					string values = string.Join(string.Empty, identifier.Values.ToArray());
					identifierList.Add(string.Format("{0} - {1}", pos, values));
				}
			}
			// Gives an empty string when the group has no identifiers.
			return string.Join("; ", identifierList.ToArray());
		}
	}
}
