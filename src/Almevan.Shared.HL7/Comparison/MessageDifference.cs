using System.Collections.Generic;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Differences between two definitions of the same message structure (trigger event) of two specifications.
    /// </summary>
    public class MessageDifference
    {
        public MessageDifference() { }

        public MessageDifference(string msgType, string eventType)
        {
            MsgStructID = string.IsNullOrEmpty(eventType) ? msgType : string.IsNullOrEmpty(msgType) ? eventType : string.Format("{0}_{1}", msgType, eventType);
        }

        /// <summary>
        /// Gets or sets the message structure id (message type and trigger event) of the compared messages.
        /// </summary>
        public string MsgStructID { get; set; }

        public List<Difference> Differences { get; set; }
        public List<SegmentGroupOrSegmentDifference> SegmentGroupOrSegmentDifferences { get; set; }
        public MessageDefinition MessageDefinition1 { get; set; }
        public MessageDefinition MessageDefinition2 { get; set; }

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
            get { return SegmentGroupOrSegmentDifferences != null && SegmentGroupOrSegmentDifferences.Count > 0; }
        }
    }
}
