/*
 * Holds the result of comparing one table, found by Id, across two specifications: table-level
 * differences, differences per entry, and both tables. A list that is null or empty counts as no
 * difference.
 */
using System.Collections.Generic;
using Almevan.Shared.Comparison;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Differences between two versions of the same table of two specifications.
    /// </summary>
    public class TableDifference
    {
        public TableDifference() { }

        public TableDifference(string id)
        {
            Id = id;
        }

        public string Id { get; set; }
        public List<Difference> Differences { get; set; }
        public List<TableEntryDifference> EntryDifferences { get; set; }
        public Almevan.Shared.Table.Table Table1 { get; set; }
        public Almevan.Shared.Table.Table Table2 { get; set; }

        public bool AnyDifferenceExists
        {
            // For example, empty Differences and two EntryDifferences give false, then true, so
            // true.
            get { return DifferenceExists || ChildrenDifferenceExists; }
        }

        public bool DifferenceExists
        {
            get { return Differences != null && Differences.Count > 0; }
        }

        public bool ChildrenDifferenceExists
        {
            get { return EntryDifferences != null && EntryDifferences.Count > 0; }
        }
    }
}
