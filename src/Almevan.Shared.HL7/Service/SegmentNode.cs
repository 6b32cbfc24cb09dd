using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    /// <summary>
    /// A segment of a message in the tree of the message, with the segment link of the message structure it matches.
    /// </summary>
    public class SegmentNode : INode
    {
        public SegmentNode(Segment segment) : this(segment, null)
        {
        }

        public SegmentNode(Segment segment, SegmentLink segmentLink)
        {
            Segment = segment;
            SegmentLink = segmentLink;
        }

        public Segment Segment { get; set; }
        public SegmentLink SegmentLink { get; set; }
    }
}
