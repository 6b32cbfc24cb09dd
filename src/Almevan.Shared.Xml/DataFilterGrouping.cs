/*
 * Turns a flat, ordered list of data filters into a tree of groupings that respects parentheses
 * and gives AND precedence over OR. Each grouping holds entries that are either a single filter or
 * a nested grouping, and all its entries are joined by that grouping's operator.
 * GetDataFilterGrouping walks the enabled filters with a cursor on the grouping currently being
 * filled and a stack of the groupings opened by '('. Operator changes restructure the tree around
 * the cursor. When the list is done, the method climbs to the top grouping and simplifies it,
 * collapsing single-child groupings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// Represents a logical condition.
    /// </summary>
    /// <example>
    /// (a AND b) OR (c)
    /// 
    /// will be created by the tree:
    /// 
    /// (OR)            //The root tree contains (a AND b + ((+) or) + c)
    /// ---(a & b)
    /// ------(a & b)   //'&&' is either AND or (+) operator. The entire logical sequence
    /// ---------a      //is contained in an entry which is a 'operator' filter
    /// ---------b      //followed by another 'operand' filter.
    /// ---(c)
    /// ------(c)
    /// </example>
    public class DataFilterGrouping
    {
        /// <summary>
        /// Created lazily by Entries, so a grouping that never receives entries keeps this null.
        /// </summary>
        private List<DataFilterGroupingEntry> _entries;

        public DataFilterGrouping()
        {
        }

        /// <summary>
        /// Only sets the back link and does not add this grouping to the parent's entries, so
        /// callers add the wrapping entry themselves.
        /// </summary>
        public DataFilterGrouping(DataFilterGrouping parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Parent grouping
        /// </summary>
        public DataFilterGrouping Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Joins every entry of this grouping. It stays None until the first operator is seen at
        /// this level, and simplification turns a remaining None into And.
        /// </summary>
        public OperatorType OperatorType
        {
            get;
            set;
        }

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

        /// <summary>
        /// Tests the field before the property so that asking the question does not allocate an
        /// empty list.
        /// </summary>
        public bool ContainsFilters
        {
            get
            {
                return _entries != null && Entries.Count > 0;
            }
        }

        /// <summary>
        /// True only for exactly one entry holding a filter and no grouping; simplification uses it
        /// to replace the grouping by that filter.
        /// </summary>
        public bool ContainsOneDataFilter
        {
            get
            {
                return ContainsFilters && Entries.Count == 1 &&
                    Entries[0].Filter != null &&
                    Entries[0].Grouping == null;
            }
        }

        /// <summary>
        /// True only for exactly one entry holding a nested grouping and no filter; simplification
        /// uses it to unwrap one level.
        /// </summary>
        public bool ContainsOneDataFilterGrouping
        {
            get
            {
                return ContainsFilters && Entries.Count == 1 &&
                    Entries[0].Filter == null &&
                    Entries[0].Grouping != null;
            }
        }

        /// <summary>
        /// Removes from parent with this current instance.
        /// </summary>
        public void RemoveFromParent()
        {
            // Without a parent, or with an empty one, there is nothing to detach from, and the
            // call does nothing.
            if (Parent != null && Parent.ContainsFilters)
            {
                // Enumerates a snapshot so that removing from the live list does not invalidate
                // the enumerator; the break means only the first entry wrapping this instance is
                // removed.
                foreach (var grp in new List<DataFilterGroupingEntry>(Parent.Entries))
                {
                    if (ReferenceEquals(grp.Grouping, this))
                    {
                        Parent.Entries.Remove(grp);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Recurses up the Parent links, then simplifies the top grouping in place. The returned
        /// object can be a child of the top when the top only wraps one grouping.
        /// </summary>
        public DataFilterGrouping GetRootParent()
        {
            if (this.Parent == null)
            {
                return SimplifyDataFilterGrouping();
            }

            return Parent.GetRootParent();
        }

        /// <summary>
        /// Example: a, then b with And, then c with Or. The root becomes And [a, b], then c's Or
        /// wraps it into Or [And[a, b], c], giving (a AND b) OR c. A null list yields an empty root
        /// whose operator becomes And.
        /// </summary>
        public static DataFilterGrouping GetDataFilterGrouping(List<DataFilter> dataFilters)
        {
            var root = new DataFilterGrouping();
            var cursor = root;
            var openedGroupings = new Stack<DataFilterGrouping>();

            if (dataFilters != null)
            {
                foreach (var candidate in dataFilters)
                {
                    if (candidate.Enabled)
                    {
                        // Parenthesis counts are the string lengths, so "((" counts as 2 openings.
                        var openingParentheses = !String.IsNullOrEmpty(candidate.OpeningParentheses) ? candidate.OpeningParentheses.Length : 0;
                        var closingParentheses = !String.IsNullOrEmpty(candidate.ClosingParentheses) ? candidate.ClosingParentheses.Length : 0;

                        if (openingParentheses > 0 && closingParentheses > 0)
                        {
                            // Parentheses opened and closed on the same filter cancel out. For
                            // example, "((" with ")" leaves 1 opening and 0 closings.
                            int minimumNumberOfParentheses = Math.Min(openingParentheses, closingParentheses);
                            openingParentheses -= minimumNumberOfParentheses;
                            closingParentheses -= minimumNumberOfParentheses;
                        }

                        // A filter's operator links it to the filter before it and is applied
                        // before the filter is added.
                        if (candidate.OperatorType != OperatorType.None)
                        {
                            // The first operator met at this level just sets the grouping's
                            // operator; no restructuring is needed.
                            if (cursor.OperatorType == OperatorType.None)
                            {
                                cursor.OperatorType = candidate.OperatorType;
                            }
                            else if (candidate.OperatorType == OperatorType.Or && cursor.OperatorType == OperatorType.And)
                            {
                                //Add hierarchy (left)
                                var newUpperGrouping = new DataFilterGrouping(cursor.Parent);
                                // OR after AND: the AND run built so far becomes one operand of a
                                // new OR grouping that takes the cursor's place.
                                newUpperGrouping.OperatorType = OperatorType.Or;

                                // Detach before reparenting, because RemoveFromParent looks up the
                                // entry through the still-old Parent.
                                cursor.RemoveFromParent();
                                cursor.Parent = newUpperGrouping;
                                newUpperGrouping.Entries.Add(new DataFilterGroupingEntry(null, cursor));

                                if (newUpperGrouping.Parent != null)
                                {
                                    // The new OR grouping is appended at the end of the old
                                    // parent's entries, not put back at the cursor's former
                                    // position.
                                    newUpperGrouping.Parent.Entries.Add(new DataFilterGroupingEntry(null, newUpperGrouping));
                                }

                                // If the cursor was the grouping opened by the latest '(', the
                                // matching ')' must now close the wrapper instead, or the wrapper
                                // would stay open.
                                if (openedGroupings.Count > 0 && ReferenceEquals(openedGroupings.Peek(), cursor))
                                {
                                    openedGroupings.Pop();
                                    openedGroupings.Push(newUpperGrouping);
                                }

                                // Subsequent OR-joined filters are added beside the AND grouping.
                                cursor = newUpperGrouping;
                            }
                            else if (candidate.OperatorType == OperatorType.And && cursor.OperatorType == OperatorType.Or)
                            {
                                // AND after OR: the last operand of the OR is moved into a new AND
                                // grouping, so AND binds tighter. For example, a OR b AND c gives
                                // Or [a, And[b, c]].
                                DataFilterGrouping newLowerGrouping = null;

                                //Add hierarchy (right)
                                if (cursor.ContainsFilters && cursor.Entries[cursor.Entries.Count - 1].Filter != null)
                                {
                                    // The last entry is a filter: it moves into the new AND
                                    // grouping, which replaces it at the end of the cursor.
                                    newLowerGrouping = new DataFilterGrouping(cursor);
                                    var lastEntry = cursor.Entries[cursor.Entries.Count - 1];
                                    newLowerGrouping.Entries.Add(lastEntry);
                                    cursor.Entries.Remove(lastEntry);
                                    cursor.Entries.Add(new DataFilterGroupingEntry(null, newLowerGrouping));
                                }
                                else if (cursor.ContainsFilters)
                                {
                                    // The last entry is a grouping: its Parent link is moved to
                                    // the new AND grouping along with its entry.
                                    newLowerGrouping = new DataFilterGrouping(cursor);
                                    var lastEntry = cursor.Entries[cursor.Entries.Count - 1];
                                    lastEntry.Grouping.Parent = newLowerGrouping;
                                    newLowerGrouping.Entries.Add(lastEntry);
                                    cursor.Entries.Remove(lastEntry);
                                    cursor.Entries.Add(new DataFilterGroupingEntry(null, newLowerGrouping));
                                }
                                else
                                {
                                    // Nothing precedes the operator at this level, so an empty AND
                                    // grouping is opened for the coming filter.
                                    newLowerGrouping = new DataFilterGrouping(cursor);
                                    cursor.Entries.Add(new DataFilterGroupingEntry(null, newLowerGrouping));
                                }

                                newLowerGrouping.OperatorType = OperatorType.And;
                                // The cursor stays in this AND grouping until an OR or a closing
                                // parenthesis moves it out.
                                cursor = newLowerGrouping;
                            }
                        }

                        //Add hierarchy (openings)
                        for (int i = 0; i < openingParentheses; i++)
                        {
                            // Each remaining '(' nests one new grouping under the cursor and
                            // records it on the stack so that a later ')' can find it.
                            var newGrouping = new DataFilterGrouping(cursor);
                            cursor.Entries.Add(new DataFilterGroupingEntry(null, newGrouping));
                            openedGroupings.Push(newGrouping);
                            cursor = newGrouping;
                        }

                        //Add last filter
                        var dataFilter = new DataFilter(candidate);
                        // Adds a copy of the candidate, not the caller's instance, into the
                        // innermost grouping.
                        cursor.Entries.Add(new DataFilterGroupingEntry(dataFilter, null));

                        //Remove closings (both left and right)
                        for (int i = 0; i < closingParentheses; i++)
                        {
                            //Just to secure the last closing one, we check if a parent is null or not. Even if there is only one
                            //closing ')' while defining that closing, the logic prevents to have an exception thrown
                            if (openedGroupings.Count > 0)
                            {
                                // Pops the grouping opened by the matching '(' and continues in
                                // its parent, leaving the parenthesised group complete.
                                cursor = openedGroupings.Pop();
                                if (cursor.Parent != null)
                                {
                                    cursor = cursor.Parent;
                                }
                            }
                            else if (cursor.Parent != null)
                            {
                                // With no recorded opening left, an unmatched ')' just climbs one
                                // level and is ignored at the top.
                                cursor = cursor.Parent;
                            }
                        }
                    }
                }
            }

            // Starts from the original root because an OR restructuring can have placed a new
            // grouping above it.
            return root.GetRootParent();
        }


        #region Util

        /// <summary>
        /// Simplifies children first and then this grouping, rewriting entries in place. Child
        /// groupings holding a single filter become plain filter entries, and a grouping holding
        /// only one grouping is replaced by that child.
        /// </summary>
        private DataFilterGrouping SimplifyDataFilterGrouping()
        {
            var newRoot = this;

            if (ContainsFilters)
            {
                for (int i = 0; i < Entries.Count; i++)
                {
                    if (Entries[i].Grouping != null)
                    {
                        var newGrouping = Entries[i].Grouping.SimplifyDataFilterGrouping();
                        // A child that unwrapped itself returns a different object, so its entry
                        // is rebuilt around the replacement.
                        if (!ReferenceEquals(newGrouping, Entries[i].Grouping))
                        {
                            Entries[i] = new DataFilterGroupingEntry(null, newGrouping);
                        }

                        // Checked after the child's own simplification, so a chain such as ((a))
                        // collapses down to the filter a.
                        if (Entries[i].Grouping.ContainsOneDataFilter)
                        {
                            Entries[i] = new DataFilterGroupingEntry(Entries[i].Grouping.Entries[0].Filter, null);
                        }
                    }
                }
            }

            if (ContainsOneDataFilterGrouping)
            {
                // The returned child keeps its Parent link to this grouping.
                newRoot = Entries[0].Grouping;
            }

            // A grouping whose entries never met an operator, such as a single filter, reports And
            // rather than None.
            if (newRoot.OperatorType == OperatorType.None)
            {
                newRoot.OperatorType = OperatorType.And;
            }

            return newRoot;
        }

        #endregion
    }
}
