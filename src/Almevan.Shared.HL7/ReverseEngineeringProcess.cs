/*
 * Holds the state of the reverse engineering step in progress. That state covers the element
 * occurrences and missing count for the current position, the base and target specification
 * definitions, progress indices, the element's naming and position, base and current lengths and
 * usages, and collected table values. It has no behaviour of its own;
 * ReverseEngineeringDataTypeSelection copies a subset of these properties in its constructor.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class ReverseEngineeringProcess
    {
        public List<MessageElementPair> ElementList { get; set; }
        public int MissingElementNumber { get; set; }
        public FieldDefinition BaseDefinition { get; set; }
        public SpecificationDefinition ReferenceSpecificationDefinition { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }
        public HashSet<string> SegmentNames { get; set; }
        public int IndexCurrentSegment { get; set; }
        public int TotalSegment { get; set; }
        public int IndexCurrentElement { get; set; }
        public int TotalElement { get; set; }
        public string SegmentName { get; set; }
        public int FieldIndex { get; set; }
        public int? ComponentIndex { get; set; }
        public int? SubComponentIndex { get; set; }
        public string ParentName { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementPosition { get; set; }
        public string TableId { get; set; }
        /// <summary>
        /// ReverseEngineeringDataTypeSelection maps BaseLinkLength and LinkLength to BaseMaxLength
        /// and CurrentMaxLength, and BaseLinkUsage and LinkUsage to BaseUsage and CurrentUsage.
        /// </summary>
        public int BaseLinkLength { get; set; }
        public int LinkLength { get; set; }
        public UsageType BaseLinkUsage { get; set; }
        public UsageType LinkUsage { get; set; }
        public List<string> ChangedDataTypes { get; set; }
        public ReverseEngineeringTableValues TableValues { get; set; }
        public bool IgnoreElement { get; set; }

        public ReverseEngineeringProcess()
        {
        }
    }
}
