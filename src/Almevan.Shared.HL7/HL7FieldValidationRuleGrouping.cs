/*
 * Turns the ordered list of validation rules into a tree of And/Or groupings that follows the
 * operators and parentheses written on the rules. GetHL7FieldValidationRuleGrouping walks the
 * enabled rules with a cursor grouping. For each rule, the operator may set the cursor's operator
 * or wrap or split groups, and opening parentheses push child groups. A copy of the rule is then
 * added, and closing parentheses pop back up. Groupings link upward through Parent and downward
 * through Entries, and the two links must be kept in step by hand. GetRootParent then climbs to
 * the top, and SimplifyGrouping collapses redundant single-entry groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    public class HL7FieldValidationRuleGrouping
    {
        /// <summary>
        /// Created on first access of Entries; ContainsEntry tests the field directly so a check
        /// does not allocate a list.
        /// </summary>
        private List<HL7FieldValidationRuleGroupingEntry> _entries;

        public HL7FieldValidationRuleGrouping() { }
        /// <summary>
        /// Sets only the upward link; the caller must also add an entry for the new grouping to
        /// parent.Entries.
        /// </summary>
        public HL7FieldValidationRuleGrouping(HL7FieldValidationRuleGrouping parent)
        {
            Parent = parent;
        }

        public HL7FieldValidationRuleGrouping Parent { get; set; }
        public OperatorType OperatorType { get; set; }
        public List<HL7FieldValidationRuleGroupingEntry> Entries
        {
            get
            {
                if (_entries == null)
                    _entries = new List<HL7FieldValidationRuleGroupingEntry>();
                return _entries;
            }
        }
        public bool ContainsEntry
        {
            get { return _entries != null && Entries.Count > 0; }
        }
        public bool ContainsOneEntry
        {
            // True when the sole entry is a rule, which SimplifyGrouping then inlines into the
            // parent.
            get { return ContainsEntry && Entries.Count == 1 && Entries[0].Entry != null && Entries[0].Grouping == null; }
        }
        public bool ContainsOneEntryGrouping
        {
            // True when the sole entry is a grouping, which SimplifyGrouping returns in place of
            // this one.
            get { return ContainsEntry && Entries.Count == 1 && Entries[0].Entry == null && Entries[0].Grouping != null; }
        }

        /// <summary>
        /// Iterates a copy because the parent's list changes inside the loop; matching is by
        /// reference, only the first matching entry is removed, and Parent itself is left for the
        /// caller to reset.
        /// </summary>
        public void RemoveFromParent()
        {
            if (Parent != null && Parent.ContainsEntry)
            {
                foreach (var entry in new List<HL7FieldValidationRuleGroupingEntry>(Parent.Entries))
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
        /// Follows Parent links up and returns the simplified top, which may be a descendant of the
        /// top grouping rather than the top itself.
        /// </summary>
        public HL7FieldValidationRuleGrouping GetRootParent()
        {
            if (Parent == null)
                return SimplifyGrouping();
            else
                return Parent.GetRootParent();
        }

        /// <summary>
        /// Disabled rules are skipped along with their parentheses, and a rule's operator is
        /// applied at the current level before its own parentheses open. Example: A (Or, '('), B
        /// (And, ')'), C (Or). A sets the root to Or, opens G1 and lands in it. B sets G1 to And
        /// and closes back to the root. C joins the root, giving Or(And(A, B), C). A null list
        /// yields an empty grouping with operator Or.
        /// </summary>
        public static HL7FieldValidationRuleGrouping GetHL7FieldValidationRuleGrouping(List<HL7FieldValidationRule> entries)
        {
            HL7FieldValidationRuleGrouping rootGrouping = new HL7FieldValidationRuleGrouping();

            HL7FieldValidationRuleGrouping currentGrouping = rootGrouping;
            if (entries != null)
            {
                foreach (HL7FieldValidationRule entry in entries)
                {
                    if (entry.Enabled)
                    {
                        int openingParenthesesCount = !string.IsNullOrEmpty(entry.OpeningParentheses) ? entry.OpeningParentheses.Length : 0;
                        int closingParenthesesCount = !string.IsNullOrEmpty(entry.ClosingParentheses) ? entry.ClosingParentheses.Length : 0;

                        #region Neutralize empty parentheses pairs.
                        // Parentheses opened and closed on the same rule enclose only that rule,
                        // so they cancel; '((' with ')' leaves one opening and no closing.
                        if (openingParenthesesCount > 0 && closingParenthesesCount > 0)
                        {
                            int pairsToRemove = Math.Min(openingParenthesesCount, closingParenthesesCount);
                            openingParenthesesCount -= pairsToRemove;
                            closingParenthesesCount -= pairsToRemove;
                        }
                        #endregion

                        #region Set the operatorType of the currentGrouping.
                        // A None operator leaves the structure as it is.
                        if (entry.OperatorType != OperatorType.None)
                        {
                            if (currentGrouping.OperatorType == OperatorType.None)
                            {
                                currentGrouping.OperatorType = entry.OperatorType;
                            }
                            else if (entry.OperatorType == OperatorType.And && currentGrouping.OperatorType == OperatorType.Or)
                            {
                                // And after Or: a new And grouping takes the cursor's place under
                                // its parent and adopts the cursor as its first entry. Earlier
                                // rules therefore bind first, so A, B (Or), C (And) becomes
                                // And(Or(A, B), C).
                                HL7FieldValidationRuleGrouping andGrouping = new HL7FieldValidationRuleGrouping(currentGrouping.Parent);
                                andGrouping.OperatorType = OperatorType.And;

                                currentGrouping.RemoveFromParent();
                                currentGrouping.Parent = andGrouping;
                                andGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, currentGrouping));

                                // With no parent, the new grouping sits above the original root,
                                // and the final climb in GetRootParent reaches it.
                                if (andGrouping.Parent != null)
                                    andGrouping.Parent.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, andGrouping));

                                currentGrouping = andGrouping;
                            }
                            else if (entry.OperatorType == OperatorType.Or && currentGrouping.OperatorType == OperatorType.And)
                            {
                                HL7FieldValidationRuleGrouping orGrouping = null;
                                // Or after And with a rule as the last entry: that rule moves into
                                // a new Or child that takes its place, so A, B (And), C (Or)
                                // becomes And(A, Or(B, C)).
                                if (currentGrouping.ContainsEntry && currentGrouping.Entries[currentGrouping.Entries.Count - 1].Entry != null)
                                {
                                    orGrouping = new HL7FieldValidationRuleGrouping(currentGrouping);
                                    HL7FieldValidationRuleGroupingEntry lastEntry = currentGrouping.Entries[currentGrouping.Entries.Count - 1];
                                    orGrouping.Entries.Add(lastEntry);
                                    currentGrouping.Entries.Remove(lastEntry);
                                    currentGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, orGrouping));
                                }
                                else if (currentGrouping.ContainsEntry)
                                {
                                    // When the last entry is a grouping, the And grouping is
                                    // instead wrapped under a new Or grouping, as in the And case.
                                    orGrouping = new HL7FieldValidationRuleGrouping(currentGrouping.Parent);
                                    currentGrouping.RemoveFromParent();
                                    currentGrouping.Parent = orGrouping;

                                    orGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, currentGrouping));

                                    if (orGrouping.Parent != null)
                                        orGrouping.Parent.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, orGrouping));
                                }
                                else
                                {
                                    // An empty And grouping gets a nested Or child rather than
                                    // being wrapped.
                                    orGrouping = new HL7FieldValidationRuleGrouping(currentGrouping);
                                    currentGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, orGrouping));
                                }

                                orGrouping.OperatorType = OperatorType.Or;
                                currentGrouping = orGrouping;
                            }
                        }
                        #endregion

                        #region Create grouping structure for opening parentheses.
                        // Each remaining opening character nests one level deeper, and the cursor
                        // follows it down.
                        for (int x = 0; x < openingParenthesesCount; x++)
                        {
                            HL7FieldValidationRuleGrouping newGrouping = new HL7FieldValidationRuleGrouping(currentGrouping);
                            currentGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(null, newGrouping));
                            currentGrouping = newGrouping;
                        }
                        #endregion

                        #region Add filtering entry and close grouping structure for closing parentheses.
                        // A copy is stored, so the tree does not share rule instances with the
                        // input list.
                        HL7FieldValidationRule hl7FieldValidationRule = new HL7FieldValidationRule(entry);
                        currentGrouping.Entries.Add(new HL7FieldValidationRuleGroupingEntry(hl7FieldValidationRule, null));

                        for (int x = 0; x < closingParenthesesCount; x++)
                        {
                            // Surplus closing characters stop at the top grouping instead of
                            // failing.
                            if (currentGrouping.Parent != null)
                                currentGrouping = currentGrouping.Parent;
                        }
                        #endregion
                    }
                }
            }

            // rootGrouping may have been wrapped by new And or Or groupings, so the true top is
            // found by climbing.
            return rootGrouping.GetRootParent();
        }

        /// <summary>
        /// Works bottom-up: each child is simplified first, then replaced by the grouping it
        /// collapses to, or inlined when it holds one rule. Example: G0[G1[G2[A]]] keeps G2,
        /// inlines A into G1, then into G0, giving G0[A]. A grouping left with one grouping entry
        /// returns that child, and a None operator becomes Or.
        /// </summary>
        private HL7FieldValidationRuleGrouping SimplifyGrouping()
        {
            HL7FieldValidationRuleGrouping ret = this;
            if (ContainsEntry)
            {
                for (int x = 0; x < Entries.Count; x++)
                {
                    if (Entries[x].Grouping != null)
                    {
                        HL7FieldValidationRuleGrouping childGroup = Entries[x].Grouping.SimplifyGrouping();
                        if (childGroup != Entries[x].Grouping)
                        {
                            Entries[x] = new HL7FieldValidationRuleGroupingEntry(null, childGroup);
                        }

                        if (Entries[x].Grouping.ContainsOneEntry)
                        {
                            Entries[x] = new HL7FieldValidationRuleGroupingEntry(Entries[x].Grouping.Entries[0].Entry, null);
                        }
                    }
                }
            }

            if (ContainsOneEntryGrouping)
                ret = Entries[0].Grouping;

            if (ret.OperatorType == OperatorType.None)
                ret.OperatorType = OperatorType.Or;

            return ret;
        }
    }
}
