/*
 * Pairs one segment link from a specification with the segment pointers in a message that were
 * matched to it.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class SegmentValidation
    {
        public SegmentValidation()
        {}

        public SegmentValidation(SegmentLink segmentLink, List<SegmentPointer> segmentPointers)
        {
            SegmentLink = segmentLink;
            SegmentPointers = segmentPointers;
        }

        public SegmentLink SegmentLink { get; set; }
        public List<SegmentPointer> SegmentPointers { get; set; }
    }
}
