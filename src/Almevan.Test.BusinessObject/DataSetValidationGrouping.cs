/*
 * Builds a tree of AND/OR groupings from a flat list of dataset validation entries. Each entry
 * carries an operator joining it to the previous entry, plus its own opening and closing
 * parenthesis strings. The static builder walks the entries once with a cursor on the current
 * grouping: parentheses push or pop levels, and an operator that clashes with the current
 * grouping's operator reshapes the tree so AND binds tighter than OR. Groupings created only for
 * that precedence are tracked as implicit, so a closing parenthesis climbs past them. The builder
 * then climbs to the topmost grouping and simplifies it in place, and flattening walks the
 * finished tree back into a depth-first list.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Provides a object composition for dataset validation entries (Complex OR/AND condition).
    /// This class uses a tree data structure to organize the dataset validations.
    /// </summary>
    public class DataSetValidationGrouping
    {
        #region Members

        /// <summary>
        /// Created lazily by the Entries getter and stays null until first read, which lets
        /// ContainsDataSetValidation test for emptiness without allocating a list.
        /// </summary>
        private List<DataSetValidationGroupingEntry> _entries;

        #endregion

        public DataSetValidationGrouping() { }

        /// <summary>
        /// Only sets the back-reference; the caller must also add an entry for this instance to the
        /// parent's Entries, as the builder does right after each construction.
        /// </summary>
        public DataSetValidationGrouping(DataSetValidationGrouping parent)
        {
            Parent = parent;
        }

        #region Properties

        /// <summary>
        /// Back-reference used to move the cursor up on closing parentheses and to find the top
        /// grouping. It is not kept in sync with Entries automatically, so code that moves a
        /// grouping sets it explicitly.
        /// </summary>
        public DataSetValidationGrouping Parent { get; set; }

        /// <summary>
        /// None until an entry's operator or the final simplification assigns one; the builder
        /// compares it with each incoming operator to decide whether to restructure.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        public List<DataSetValidationGroupingEntry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new List<DataSetValidationGroupingEntry>();
                }

                return _entries;
            }
        }

        /// <summary>
        /// Indicates if this instance contains at least one <see cref="DataSetValidation"/>
        /// </summary>
        public bool ContainsDataSetValidation
        {
            get
            {
                // Checks the field first so a grouping that was never populated is not given an
                // empty list. Any entry counts, so a grouping holding only subgroupings also
                // returns true.
                return _entries != null && Entries.Count > 0;
            }
        }

        /// <summary>
        /// Indicates if this instance contains one <see cref="DataSetValidation"/> entry
        /// </summary>
        public bool ContainsOneDataSetValidation
        {
            get
            {
                // True for a wrapper around a single validation, such as the "(c2)" in "c1 or
                // (c2)"; simplification replaces such a child with the validation itself.
                return ContainsDataSetValidation && Entries.Count == 1 && Entries[0].DataSetValidation != null && Entries[0].Grouping == null;
            }
        }

        /// <summary>
        /// Indicates if this instance contains one <see cref="DataSetValidationGrouping"/> entry
        /// </summary>
        public bool ContainsOneDataSetValidationGrouping
        {
            get
            {
                // True for a wrapper whose only content is another grouping, such as the outer
                // level of "((c1 and c2))"; simplification returns the inner grouping in its
                // place.
                return ContainsDataSetValidation && Entries.Count == 1 && Entries[0].DataSetValidation == null && Entries[0].Grouping != null;
            }
        }

        #endregion

        #region Public methods 

        /// <summary>
        /// Removes this <see cref="DataSetValidationGrouping"/> instance from its parent <see cref="DataSetValidationGrouping"/> (if any).
        /// </summary>
        public void RemoveFromParent()
        {
            // With no parent, or with a parent whose list was never created, there is nothing to
            // remove.
            if (Parent != null && Parent.ContainsDataSetValidation)
            {
                // Iterates a copy so that removing from Parent.Entries does not invalidate the
                // enumerator. Only the first entry pointing at this instance is removed, and
                // Parent itself stays set for the caller to change.
                foreach (var entry in new List<DataSetValidationGroupingEntry>(Parent.Entries))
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
        /// Gets top root parent <see cref="DataSetValidationGrouping"/> instance.
        /// </summary>
        public DataSetValidationGrouping GetRootParent()
        {
            // Reaching the top simplifies it before returning, so this call mutates the tree and
            // may return a child of the actual top rather than the top itself.
            if (Parent == null)
            {
                return SimplifyDataSetValidationGrouping();
            }

            // Climbs one level per call, so the recursion depth equals the nesting depth.
            return Parent.GetRootParent();
        }

        /// <summary>
        /// Flattens all dataset validation of this <see cref="DataSetValidationGrouping"/> instance recursively.
        /// </summary>
        public List<DataSetValidation> FlattenDataSetValidations()
        {
            // Walks depth-first in entry order, so "c1 or (c2 and c3) or c4" yields c1, c2, c3,
            // c4. An empty or never-populated grouping yields an empty list.
            var validations = new List<DataSetValidation>();
            if (ContainsDataSetValidation)
            {
                foreach (var entry in Entries)
                {
                    // An entry with a validation contributes only that validation, even if its
                    // grouping is also set.
                    if (entry.DataSetValidation != null)
                    {
                        validations.Add(entry.DataSetValidation);
                    }
                    else if (entry.Grouping != null)
                    {
                        validations.AddRange(entry.Grouping.FlattenDataSetValidations());
                    }
                }
            }

            return validations;
        }

        /// <summary>
        /// Gets the DataSetValidationGrouping instance from a list of <see cref="DataSetValidation"/>.
        /// </summary>
        public static DataSetValidationGrouping GetDataSetValidationGrouping(List<DataSetValidation> entries)
        {
            // The initial grouping can gain a parent when an OR follows an AND at the top level.
            // For that reason the final answer is found by climbing from it rather than by
            // returning it directly.
            var result = new DataSetValidationGrouping();
            var currentGrouping = result;
            // Holds groupings created only to give AND precedence over OR. They have no
            // parenthesis of their own, so closing parentheses skip them.
            var implicitGroupings = new HashSet<DataSetValidationGrouping>();
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    // Disabled entries are skipped whole, including their parentheses, so they
                    // neither open nor close any level.
                    if (entry.Enabled)
                    {
                        #region Parentheses handling

                        // Parentheses are counted by string length, so each character counts as
                        // one level.
                        var openingParenthesesCount = !string.IsNullOrEmpty(entry.OpeningParentheses) ? entry.OpeningParentheses.Length : 0;
                        var closingParenthesesCount = !string.IsNullOrEmpty(entry.ClosingParentheses) ? entry.ClosingParentheses.Length : 0;
                        // An entry wrapped in its own pair, such as "((" and ")", nets to one
                        // opening and no closing, since a pair around a single validation adds
                        // nothing.
                        if (openingParenthesesCount > 0 && closingParenthesesCount > 0)
                        {
                            var loopCount = Math.Min(openingParenthesesCount, closingParenthesesCount);
                            openingParenthesesCount -= loopCount;
                            closingParenthesesCount -= loopCount;
                        }

                        #region Operator type handling

                        // The operator joins this entry to the previous one. None, as on a first
                        // entry, leaves the grouping unchanged, and an operator equal to the
                        // grouping's own also falls through, so "c1 and c2 and c3" stays one
                        // grouping.
                        if (entry.OperatorType != OperatorType.None)
                        {
                            // The first operator seen inside a grouping fixes that grouping's
                            // type.
                            if (currentGrouping.OperatorType == OperatorType.None)
                            {
                                currentGrouping.OperatorType = entry.OperatorType;
                            }
                            // (c1 and c2) or c3
                            else if (entry.OperatorType == OperatorType.Or && currentGrouping.OperatorType == OperatorType.And)
                            {
                                // Example "c1 and c2 or c3": at c3 the cursor is on AND(c1, c2). A
                                // new OR grouping takes its place under the same parent and adopts
                                // it as its first child, giving OR(AND(c1, c2), c3) once c3 is
                                // added.
                                var newParent = new DataSetValidationGrouping(currentGrouping.Parent);
                                newParent.OperatorType = OperatorType.Or;

                                // Detaches before re-parenting, since RemoveFromParent searches
                                // the old Parent's entries.
                                currentGrouping.RemoveFromParent();
                                currentGrouping.Parent = newParent;
                                newParent.Entries.Add(new DataSetValidationGroupingEntry(null, currentGrouping));
                                // The new OR grouping is appended at the end of the grandparent's
                                // entries. At the top level there is no grandparent, which is why
                                // the builder later climbs from result.
                                if (newParent.Parent != null)
                                {
                                    newParent.Parent.Entries.Add(new DataSetValidationGroupingEntry(null, newParent));
                                }

                                // If the AND being wrapped was itself implicit, the OR wrapping it
                                // has no parenthesis either and must also be skipped when closing.
                                if (implicitGroupings.Contains(currentGrouping))
                                {
                                    implicitGroupings.Add(newParent);
                                }

                                currentGrouping = newParent;
                            }
                            // c1 or (c2 and c3)
                            else if (entry.OperatorType == OperatorType.And && currentGrouping.OperatorType == OperatorType.Or)
                            {
                                DataSetValidationGrouping newGrouping = null;

                                // c1 or c2 and c3 
                                if (currentGrouping.ContainsDataSetValidation && currentGrouping.Entries[currentGrouping.Entries.Count - 1].DataSetValidation != null)
                                {
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    var validationEntry = currentGrouping.Entries[currentGrouping.Entries.Count - 1];
                                    newGrouping.Entries.Add(validationEntry);

                                    currentGrouping.Entries.Remove(validationEntry);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }
                                else if (currentGrouping.ContainsDataSetValidation)
                                {
                                    // Here the last entry is a subgrouping, as in "c1 or (c2 or
                                    // c3) and c4". It moves into the new AND grouping and its
                                    // Parent is repointed, so the parenthesised part binds to c4.
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    var groupingEntry = currentGrouping.Entries[currentGrouping.Entries.Count - 1];
                                    groupingEntry.Grouping.Parent = newGrouping;
                                    newGrouping.Entries.Add(groupingEntry);

                                    currentGrouping.Entries.Remove(groupingEntry);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }
                                else
                                {
                                    // An OR grouping with no entries yet gets an empty AND
                                    // grouping, so the current entry still lands in an AND
                                    // context.
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }

                                newGrouping.OperatorType = OperatorType.And;
                                // Marking it implicit means a closing parenthesis that belongs to
                                // an enclosing explicit grouping climbs past this AND first.
                                implicitGroupings.Add(newGrouping);
                                currentGrouping = newGrouping;
                            }
                        }

                        #endregion

                        // Add grouping
                        for (int i = 0; i < openingParenthesesCount; i++)
                        {
                            // Each opening parenthesis nests a new explicit grouping and moves the
                            // cursor into it before the validation is added.
                            var grouping = new DataSetValidationGrouping(currentGrouping);
                            currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, grouping));
                            currentGrouping = grouping;
                        }

                        // Add validation
                        var validation = new DataSetValidation(entry);
                        // The validation is a new instance built from the entry and is appended to
                        // the grouping under the cursor.
                        currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(validation, null));

                        // Remove grouping
                        for (int i = 0; i < closingParenthesesCount; i++)
                        {
                            // For each closing parenthesis, the cursor first leaves any implicit
                            // groupings and then leaves the explicit one. In "(c1 or c2 and c3)",
                            // the cursor at c3 sits in the implicit AND, climbs to the
                            // parenthesised OR, and then to its parent.
                            while (implicitGroupings.Contains(currentGrouping) && currentGrouping.Parent != null)
                            {
                                currentGrouping = currentGrouping.Parent;
                            }

                            // Surplus closing parentheses stop at the top instead of failing.
                            if (currentGrouping.Parent != null)
                            {
                                currentGrouping = currentGrouping.Parent;
                            }
                        }

                        #endregion
                    }
                }
            }

            // Climbs to the topmost grouping and simplifies it. With no enabled entries, the
            // result is an empty grouping with operator AND.
            return result.GetRootParent();
        }

        /// <summary>
        /// Gets the DataSetValidationGrouping instance from a list of <see cref="DataSetValidation"/>.
        /// </summary>
        public static DataSetValidationGrouping GetDataSetValidationGrouping(IEnumerable<DataSetValidation> entries)
        {
            // Runs the same algorithm as the List overload above, over any sequence. A List
            // argument binds to the other overload by overload resolution.
            var result = new DataSetValidationGrouping();
            var currentGrouping = result;
            var implicitGroupings = new HashSet<DataSetValidationGrouping>();
            if (entries != null)
            {
                foreach (var entry in entries)
                {
                    if (entry.Enabled)
                    {
                        #region Parentheses handling

                        // Each parenthesis character counts as one level, and matched pairs on one
                        // entry cancel below.
                        var openingParenthesesCount = !string.IsNullOrEmpty(entry.OpeningParentheses) ? entry.OpeningParentheses.Length : 0;
                        var closingParenthesesCount = !string.IsNullOrEmpty(entry.ClosingParentheses) ? entry.ClosingParentheses.Length : 0;
                        if (openingParenthesesCount > 0 && closingParenthesesCount > 0)
                        {
                            var loopCount = Math.Min(openingParenthesesCount, closingParenthesesCount);
                            openingParenthesesCount -= loopCount;
                            closingParenthesesCount -= loopCount;
                        }

                        #region Operator type handling

                        if (entry.OperatorType != OperatorType.None)
                        {
                            if (currentGrouping.OperatorType == OperatorType.None)
                            {
                                currentGrouping.OperatorType = entry.OperatorType;
                            }
                            // (c1 and c2) or c3
                            else if (entry.OperatorType == OperatorType.Or && currentGrouping.OperatorType == OperatorType.And)
                            {
                                // OR after AND wraps the current AND in a new OR grouping under
                                // the same parent, as in the "c1 and c2 or c3" example above.
                                var newParent = new DataSetValidationGrouping(currentGrouping.Parent);
                                newParent.OperatorType = OperatorType.Or;

                                currentGrouping.RemoveFromParent();
                                currentGrouping.Parent = newParent;
                                newParent.Entries.Add(new DataSetValidationGroupingEntry(null, currentGrouping));
                                if (newParent.Parent != null)
                                {
                                    newParent.Parent.Entries.Add(new DataSetValidationGroupingEntry(null, newParent));
                                }

                                if (implicitGroupings.Contains(currentGrouping))
                                {
                                    implicitGroupings.Add(newParent);
                                }

                                currentGrouping = newParent;
                            }
                            // c1 or (c2 and c3)
                            else if (entry.OperatorType == OperatorType.And && currentGrouping.OperatorType == OperatorType.Or)
                            {
                                DataSetValidationGrouping newGrouping = null;

                                // c1 or c2 and c3 
                                if (currentGrouping.ContainsDataSetValidation && currentGrouping.Entries[currentGrouping.Entries.Count - 1].DataSetValidation != null)
                                {
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    var validationEntry = currentGrouping.Entries[currentGrouping.Entries.Count - 1];
                                    newGrouping.Entries.Add(validationEntry);

                                    currentGrouping.Entries.Remove(validationEntry);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }
                                else if (currentGrouping.ContainsDataSetValidation)
                                {
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    var groupingEntry = currentGrouping.Entries[currentGrouping.Entries.Count - 1];
                                    groupingEntry.Grouping.Parent = newGrouping;
                                    newGrouping.Entries.Add(groupingEntry);

                                    currentGrouping.Entries.Remove(groupingEntry);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }
                                else
                                {
                                    newGrouping = new DataSetValidationGrouping(currentGrouping);
                                    currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, newGrouping));
                                }

                                newGrouping.OperatorType = OperatorType.And;
                                // Marked implicit so that closing parentheses skip it.
                                implicitGroupings.Add(newGrouping);
                                currentGrouping = newGrouping;
                            }
                        }

                        #endregion

                        // Add grouping
                        for (int i = 0; i < openingParenthesesCount; i++)
                        {
                            var grouping = new DataSetValidationGrouping(currentGrouping);
                            currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(null, grouping));
                            currentGrouping = grouping;
                        }

                        // Add validation
                        var validation = new DataSetValidation(entry);
                        currentGrouping.Entries.Add(new DataSetValidationGroupingEntry(validation, null));

                        // Remove grouping
                        for (int i = 0; i < closingParenthesesCount; i++)
                        {
                            // Skips implicit precedence groupings before leaving the explicit one
                            // for this parenthesis.
                            while (implicitGroupings.Contains(currentGrouping) && currentGrouping.Parent != null)
                            {
                                currentGrouping = currentGrouping.Parent;
                            }

                            if (currentGrouping.Parent != null)
                            {
                                currentGrouping = currentGrouping.Parent;
                            }
                        }

                        #endregion
                    }
                }
            }

            // Returns the simplified topmost grouping, as in the List overload.
            return result.GetRootParent();
        }

        /// <summary>
        /// Works bottom-up and in place. Each child grouping is simplified first, then replaced by
        /// its validation if it holds only one, and finally a grouping holding only one subgrouping
        /// is replaced by that subgrouping. For "((c1))", the innermost grouping holding c1
        /// collapses into its wrapper, which then holds only c1 and collapses in turn, leaving c1
        /// as a direct entry of the top.
        /// </summary>
        private DataSetValidationGrouping SimplifyDataSetValidationGrouping()
        {
            var result = this;

            if (ContainsDataSetValidation)
            {
                for (int i = 0; i < Entries.Count; i++)
                {
                    if (Entries[i].Grouping != null)
                    {
                        var grouping = Entries[i].Grouping.SimplifyDataSetValidationGrouping();
                        // The child returned its own single subgrouping, so that subgrouping takes
                        // the child's slot.
                        if (grouping != Entries[i].Grouping)
                        {
                            Entries[i] = new DataSetValidationGroupingEntry(null, grouping);
                        }

                        // Replace the grouping to validation
                        if (Entries[i].Grouping.ContainsOneDataSetValidation)
                        {
                            // Runs after the recursive call, so wrappers that collapsed below are
                            // already seen here as single validations.
                            Entries[i] = new DataSetValidationGroupingEntry(Entries[i].Grouping.Entries[0].DataSetValidation, null);
                        }
                    }
                }
            }

            // Replace grouping
            if (ContainsOneDataSetValidationGrouping)
            {
                // The caller puts the returned grouping into this grouping's slot.
                result = Entries[0].Grouping;
            }

            // Every grouping returned from here ends with an operator. None becomes AND, so a lone
            // validation, or entries joined by no operator, are treated as AND.
            if (result.OperatorType == OperatorType.None)
            {
                result.OperatorType = OperatorType.And;
            }

            return result;
        }

        #endregion
    }
}
