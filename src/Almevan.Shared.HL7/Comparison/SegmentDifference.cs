using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Differences between two definitions of the same segment of two specifications.
    /// </summary>
    public class SegmentDifference
    {
        public SegmentDifference() { }

        public SegmentDifference(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public List<Difference> Differences { get; set; }
        public List<FieldLinkDifference> FieldLinkDifferences { get; set; }
        public SegmentDefinition SegmentDefinition1 { get; set; }
        public SegmentDefinition SegmentDefinition2 { get; set; }

        public bool AnyDifferenceExists
        {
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

        /// <summary>
        /// Gets the difference on the given attribute of the segment, null when there is none.
        /// </summary>
        public Difference GetDifference(DifferenceAttributeType attribute)
        {
            return Differences != null ? Differences.FirstOrDefault(d => d.Attribute == attribute) : null;
        }
    }
}
