/*
 * Node types for the tree built by the message tree service: a segment group node keeps its
 * specification link and starts with an empty child list, and MessageTree holds the top-level
 * nodes.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Service
{
    public class SegmentGroupNode : INode
    {
        public SegmentGroupNode(SegmentGroupLink segmentGroupLink)
        {
            SegmentGroupLink = segmentGroupLink;
            Children = new List<INode>();
        }

        public SegmentGroupLink SegmentGroupLink { get; set; }
        public IList<INode> Children { get; set; }
    }

    public class MessageTree
    {
        public MessageTree()
        {
            Children = new List<INode>();
        }

        public IList<INode> Children { get; set; }
    }
}
