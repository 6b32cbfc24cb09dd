/*
 * Holds the result of comparing one data type across two specifications: its own differences, the
 * differences per field link, and the two field definitions. The three flags come from the two
 * lists, where null or empty counts as no difference.
 */
using System.Collections.Generic;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Differences between two definitions of the same data type of two specifications.
    /// </summary>
    public class DataTypeDifference
    {
        public DataTypeDifference() { }

        public DataTypeDifference(string dataType)
        {
            DataType = dataType;
        }

        public string DataType { get; set; }
        public List<Difference> Differences { get; set; }
        public List<FieldLinkDifference> FieldLinkDifferences { get; set; }
        public FieldDefinition FieldDefinition1 { get; set; }
        public FieldDefinition FieldDefinition2 { get; set; }

        public bool AnyDifferenceExists
        {
            // For example, empty Differences with one FieldLinkDifference gives false, then true,
            // so true.
            get { return DifferenceExists || ChildrenDifferenceExists; }
        }

        public bool DifferenceExists
        {
            get { return Differences != null && Differences.Count > 0; }
        }

        public bool ChildrenDifferenceExists
        {
            get { return FieldLinkDifferences != null && FieldLinkDifferences.Count > 0; }
        }
    }
}
