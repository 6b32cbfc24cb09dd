/*
 * Builds a tree of AND/OR groups from a flat, ordered list of filters, where each filter carries
 * the operator joining it to the one before and strings of opening and closing parentheses. Both
 * static builders walk the list once with a cursor on the current group: a change of operator
 * wraps or splits groups, opening parentheses push child groups, and closing ones climb back
 * through Parent. At the end they climb from the first group to the root and simplify the tree,
 * collapsing groups that hold a single item. FlattenDataFilters goes the other way and lists the
 * filters depth-first.
 */
using System;
using System.Collections.Generic;

using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
	public class DataFilterGrouping
	{
		#region NON-PUBLIC FIELDS

		/// <summary>
		/// Created lazily by Entries; ContainsFilters reads this field directly so that a mere
		/// check does not allocate an empty list.
		/// </summary>
		private List<DataFilterGroupingEntry> _entries;

		#endregion

		#region STARTUP & SHUTDOWN

		public DataFilterGrouping()
		{
		}

		/// <summary>
		/// Only links upward; the new grouping is not added to the parent's Entries, so callers add
		/// that entry themselves, as the builders do.
		/// </summary>
		public DataFilterGrouping(DataFilterGrouping parent)
		{
			Parent = parent;
		}

		#endregion

		#region PUBLIC PROPERTIES

		public DataFilterGrouping Parent { get; set; }

		public OperatorType OperatorType { get; set; }

		public List<DataFilterGroupingEntry> Entries
		{
			get
			{
				if (_entries == null)
				{
					_entries = new List<DataFilterGroupingEntry>();
				}
				return _entries;
			}
		}

		public bool ContainsFilters
		{
			get { return _entries != null && Entries.Count > 0; }
		}

		/// <summary>
		/// True when the single entry holds a filter and no grouping; SimplifyDataFilterGrouping
		/// uses this to replace such a child group by its bare filter.
		/// </summary>
		public bool ContainsOneDataFilter
		{
			get { return ContainsFilters && Entries.Count == 1 && Entries[0].Filter != null && Entries[0].Grouping == null; }
		}

		/// <summary>
		/// True when the single entry is a grouping; SimplifyDataFilterGrouping then returns that
		/// child in place of this group.
		/// </summary>
		public bool ContainsOneDataFilterGrouping
		{
			get { return ContainsFilters && Entries.Count == 1 && Entries[0].Filter == null && Entries[0].Grouping != null; }
		}

		#endregion

		#region PUBLIC METHODS

		public void RemoveFromParent()
		{
			if (Parent != null && Parent.ContainsFilters)
			{
				// Iterates over a copy because removing from the list being enumerated would make
				// the enumerator throw; only the first entry pointing at this grouping is removed.
				foreach (DataFilterGroupingEntry entry in new List<DataFilterGroupingEntry>(Parent.Entries))
				{
					if (entry.Grouping == this)
					{
						Parent.Entries.Remove(entry);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Climbs through Parent and returns the simplified root, which changes the tree and may be
		/// a child of the root rather than the root itself.
		/// </summary>
		public DataFilterGrouping GetRootParent()
		{
			if (Parent == null)
			{
				return SimplifyDataFilterGrouping();
			}
			return Parent.GetRootParent();
		}

		/// <summary>
		/// Depth-first and left to right; because of the as cast, an entry whose filter is not a
		/// DataFilter adds null, and entries with neither filter nor grouping add nothing.
		/// </summary>
		public List<DataFilter> FlattenDataFilters()
		{
			List<DataFilter> dataFilters = new List<DataFilter>();
			if (ContainsFilters)
			{
				foreach (DataFilterGroupingEntry entry in Entries)
				{
					if (entry.Filter != null)
					{
						dataFilters.Add(entry.Filter as DataFilter);
					}
					else if (entry.Grouping != null)
					{
						dataFilters.AddRange(entry.Grouping.FlattenDataFilters());
					}
				}
			}
			return dataFilters;
		}

		/// <summary>
		/// Filters are handled in list order, and disabled ones are skipped together with their
		/// parentheses. Example: A, B with Or, C with And. B gives the empty root group Or, so it
		/// holds Or(A, B); C meets an Or group, so a new And group wraps it and C joins that group,
		/// giving And(Or(A, B), C).
		/// </summary>
		public static DataFilterGrouping GetDataFilterGrouping(List<DataFilter> dataFilters, SpecificationDefinition specificationDefinition)
		{
			DataFilterGrouping result = new DataFilterGrouping();
			DataFilterGrouping currentDataFilterGrouping = result;
			if (dataFilters != null)
			{
				foreach (DataFilter filter in dataFilters)
				{
					if (filter.Enabled)
					{
						int openingParentheses = !String.IsNullOrEmpty(filter.OpeningParentheses) ? filter.OpeningParentheses.Length : 0;
						int closingParentheses = !String.IsNullOrEmpty(filter.ClosingParentheses) ? filter.ClosingParentheses.Length : 0;

						// A filter with both kinds cancels the smaller count: "((" with ")" leaves
						// one opening and no closing, so a filter wrapped in its own pair adds no
						// group.
						if (openingParentheses > 0 && closingParentheses > 0)
						{
							int parenthesesCount = Math.Min(openingParentheses, closingParentheses);
							openingParentheses -= parenthesesCount;
							closingParentheses -= parenthesesCount;
						}

						if (filter.OperatorType != OperatorType.None)
						{
							// An undecided group takes the first operator it meets; a filter with
							// the same operator as its group simply joins it.
							if (currentDataFilterGrouping.OperatorType == OperatorType.None)
							{
								currentDataFilterGrouping.OperatorType = filter.OperatorType;
							}
							else if (filter.OperatorType == OperatorType.And && currentDataFilterGrouping.OperatorType == OperatorType.Or)
							{
								// And after Or: a new And group replaces the current group in its
								// parent, appended at the end of the parent's entries, and takes
								// the Or group as its first entry.
								DataFilterGrouping dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping.Parent);
								dataFilterGrouping.OperatorType = OperatorType.And;
								currentDataFilterGrouping.RemoveFromParent();
								currentDataFilterGrouping.Parent = dataFilterGrouping;
								dataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, currentDataFilterGrouping));
								if (dataFilterGrouping.Parent != null)
								{
									dataFilterGrouping.Parent.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								currentDataFilterGrouping = dataFilterGrouping;
							}
							else if (filter.OperatorType == OperatorType.Or && currentDataFilterGrouping.OperatorType == OperatorType.And)
							{
								DataFilterGrouping dataFilterGrouping = null;
								// Or after And with a filter last: that filter moves into a new Or
								// child so that it pairs with the coming filter. A, B with And, C
								// with Or gives And(A, Or(B, C)).
								if (currentDataFilterGrouping.ContainsFilters && currentDataFilterGrouping.Entries[currentDataFilterGrouping.Entries.Count - 1].Filter != null)
								{
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
									DataFilterGroupingEntry entry = currentDataFilterGrouping.Entries[currentDataFilterGrouping.Entries.Count - 1]; 
									dataFilterGrouping.Entries.Add(entry);
									currentDataFilterGrouping.Entries.Remove(entry);
									currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								else if (currentDataFilterGrouping.ContainsFilters)
								{
									// If a group is last, the whole And group is wrapped in a new
									// Or group instead; an empty And group just gets an Or child.
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping.Parent);
									currentDataFilterGrouping.RemoveFromParent();
									currentDataFilterGrouping.Parent = dataFilterGrouping;
									dataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, currentDataFilterGrouping));
									if (dataFilterGrouping.Parent != null)
									{
										dataFilterGrouping.Parent.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
									}
								}
								else
								{
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
									currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								dataFilterGrouping.OperatorType = OperatorType.Or;
								currentDataFilterGrouping = dataFilterGrouping;
							}
						}

						// Opening parentheses open their groups before the filter is added, so the
						// filter becomes the first entry of the innermost one.
						for (int i = 0; i < openingParentheses; i++)
						{
							DataFilterGrouping dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
							currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
							currentDataFilterGrouping = dataFilterGrouping;
						}

						// The tree holds a new DataFilter built from the input; its Segment is
						// replaced by the definition's SegmentId when that id is non-empty and
						// differs.
						DataFilter copiedFilter = new DataFilter(filter);
						SegmentDefinition segment = specificationDefinition != null ? specificationDefinition.GetSegment(filter.Segment) : null;
						if (segment != null && !String.IsNullOrEmpty(segment.SegmentId) && segment.SegmentId != filter.Segment)
						{
							copiedFilter.Segment = segment.SegmentId;
						}
						currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(copiedFilter, null));

						// Each closing parenthesis moves the cursor up one level; extra closings
						// at the root are ignored.
						for (int i = 0; i < closingParentheses; i++)
						{
							if (currentDataFilterGrouping.Parent != null)
							{
								currentDataFilterGrouping = currentDataFilterGrouping.Parent;
							}
						}
					}
				}
			}
			// result may have been wrapped by a new parent, so the root is found by climbing up
			// from it.
			return result.GetRootParent();
		}

		/// <summary>
		/// Same algorithm for any FilterBase, except that only the And and Or operators are acted
		/// on and filters are duplicated with Copy, with no segment lookup.
		/// </summary>
		public static DataFilterGrouping GetDataFilterGrouping(IEnumerable<FilterBase> filters)
		{
			DataFilterGrouping result = new DataFilterGrouping();
			DataFilterGrouping currentDataFilterGrouping = result;
			if (filters != null)
			{
				foreach (FilterBase filter in filters)
				{
					if (filter.Enabled)
					{
						int openingParentheses = !String.IsNullOrEmpty(filter.OpeningParentheses) ? filter.OpeningParentheses.Length : 0;
						int closingParentheses = !String.IsNullOrEmpty(filter.ClosingParentheses) ? filter.ClosingParentheses.Length : 0;

						if (openingParentheses > 0 && closingParentheses > 0)
						{
							int parenthesesCount = Math.Min(openingParentheses, closingParentheses);
							openingParentheses -= parenthesesCount;
							closingParentheses -= parenthesesCount;
						}

						if (filter.OperatorType == OperatorType.And || filter.OperatorType == OperatorType.Or)
						{
							if (currentDataFilterGrouping.OperatorType == OperatorType.None)
							{
								currentDataFilterGrouping.OperatorType = filter.OperatorType;
							}
							else if (filter.OperatorType == OperatorType.And && currentDataFilterGrouping.OperatorType == OperatorType.Or)
							{
								DataFilterGrouping dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping.Parent);
								dataFilterGrouping.OperatorType = OperatorType.And;
								currentDataFilterGrouping.RemoveFromParent();
								currentDataFilterGrouping.Parent = dataFilterGrouping;
								dataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, currentDataFilterGrouping));
								if (dataFilterGrouping.Parent != null)
								{
									dataFilterGrouping.Parent.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								currentDataFilterGrouping = dataFilterGrouping;
							}
							else if (filter.OperatorType == OperatorType.Or && currentDataFilterGrouping.OperatorType == OperatorType.And)
							{
								DataFilterGrouping dataFilterGrouping = null;
								if (currentDataFilterGrouping.ContainsFilters && currentDataFilterGrouping.Entries[currentDataFilterGrouping.Entries.Count - 1].Filter != null)
								{
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
									DataFilterGroupingEntry entry = currentDataFilterGrouping.Entries[currentDataFilterGrouping.Entries.Count - 1]; 
									dataFilterGrouping.Entries.Add(entry);
									currentDataFilterGrouping.Entries.Remove(entry);
									currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								else if (currentDataFilterGrouping.ContainsFilters)
								{
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping.Parent);
									currentDataFilterGrouping.RemoveFromParent();
									currentDataFilterGrouping.Parent = dataFilterGrouping;
									dataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, currentDataFilterGrouping));
									if (dataFilterGrouping.Parent != null)
									{
										dataFilterGrouping.Parent.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
									}
								}
								else
								{
									dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
									currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
								}
								dataFilterGrouping.OperatorType = OperatorType.Or;
								currentDataFilterGrouping = dataFilterGrouping;
							}
						}

						for (int i = 0; i < openingParentheses; i++)
						{
							DataFilterGrouping dataFilterGrouping = new DataFilterGrouping(currentDataFilterGrouping);
							currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(null, dataFilterGrouping));
							currentDataFilterGrouping = dataFilterGrouping;
						}

						FilterBase copiedFilter = filter.Copy();
						currentDataFilterGrouping.Entries.Add(new DataFilterGroupingEntry(copiedFilter, null));

						for (int i = 0; i < closingParentheses; i++)
						{
							if (currentDataFilterGrouping.Parent != null)
							{
								currentDataFilterGrouping = currentDataFilterGrouping.Parent;
							}
						}
					}
				}
			}
			return result.GetRootParent();
		}

		#endregion

		#region NON-PUBLIC METHODS

		/// <summary>
		/// Works bottom-up. Each child group is simplified first and replaced if that returned a
		/// different group, then turned into a plain filter entry when it holds one filter. A group
		/// whose only entry is a grouping yields that child, one level only, and a None operator
		/// becomes Or.
		/// </summary>
		private DataFilterGrouping SimplifyDataFilterGrouping()
		{
			DataFilterGrouping filterGrouping = this;
			if (ContainsFilters)
			{
				for (int i = 0; i < Entries.Count; i++)
				{
					if (Entries[i].Grouping != null)
					{
						DataFilterGrouping simplifiedDataFilter = Entries[i].Grouping.SimplifyDataFilterGrouping();
						if (simplifiedDataFilter != Entries[i].Grouping)
						{
							Entries[i] = new DataFilterGroupingEntry(null, simplifiedDataFilter);
						}
						if (Entries[i].Grouping.ContainsOneDataFilter)
						{	
							Entries[i] = new DataFilterGroupingEntry(Entries[i].Grouping.Entries[0].Filter, null);
						}
					}
				}
			}

			if (ContainsOneDataFilterGrouping)
			{
				filterGrouping = Entries[0].Grouping;
			}
			if (filterGrouping.OperatorType == OperatorType.None)
			{
				filterGrouping.OperatorType = OperatorType.Or;
			}
			return filterGrouping;
		}

		#endregion
	}
}
