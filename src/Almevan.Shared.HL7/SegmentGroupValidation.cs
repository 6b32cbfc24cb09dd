/*
 * Groups a segment group's specification link with the validation entries found for it. It
 * flattens those entries, nested groups included, into plain lists of segment pointers or segment
 * links.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class SegmentGroupValidation
    {
        public SegmentGroupValidation()
        {}
        public SegmentGroupValidation(SegmentGroupLink segmentGroupLink, List<SegmentValidationPair> segmentValidationList)
        {
            SegmentGroupLink = segmentGroupLink;
            SegmentValidationList = segmentValidationList;
        }

        public SegmentGroupLink SegmentGroupLink { get; set; }
        public List<SegmentValidationPair> SegmentValidationList { get; set; }

        /// <summary>
        /// A null SegmentValidationList yields an empty list instead of throwing.
        /// </summary>
        public List<SegmentPointer> GetSegmentPointers()
        {
            var list = new List<SegmentPointer>();
            if (SegmentValidationList != null)
                foreach (var svp in SegmentValidationList)
                {
                    // Each pair either returns its own pointers or calls back into a nested group,
                    // so the result is a depth-first flattening in list order.
                    list.AddRange(svp.GetSegmentPointers());
                }
            return list;
        }

        public List<SegmentLink> GetSegmentLinks()
        {
            var list = new List<SegmentLink>();
            if (SegmentValidationList != null)
                foreach (var svp in SegmentValidationList)
                {
                    // A leaf pair adds exactly one link, and that link may be null. Nested groups
                    // add all their links in order.
                    list.AddRange(svp.GetSegmentLinks());
                }
            return list;
        }
    }
}
