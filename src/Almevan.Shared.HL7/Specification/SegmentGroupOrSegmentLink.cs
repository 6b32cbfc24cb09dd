/*
 * Models one node of a segment tree that points either to a single segment link or to a segment
 * group link. GetAllSegmentLink recurses through nested groups to flatten every reachable segment
 * link in order, while the first and last lookups hand off to the group. A node holding a segment
 * link is treated as a segment even if a group is also set, because each check tests the segment
 * first. Only the two links are written to JSON; Segment and the derived flags are skipped.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Almevan.Shared.HL7.Specification
{
    [Serializable]
    public class SegmentGroupOrSegmentLink
    {
        #region Constructors

        public SegmentGroupOrSegmentLink()
        {
        }

        public SegmentGroupOrSegmentLink(SegmentGroupOrSegmentLink copy)
        {
            // A null copy gives an empty node, for which the lookups return null or an empty list.
            if (copy != null)
            {
                // Segment is shared with the source rather than rebuilt, while the links get new
                // objects; when both links are set, only the segment link is carried over.
                Segment = copy.Segment;
                if (copy.IsSegmentReference)
                {
                    SegmentReference = new SegmentLink(copy.SegmentReference);
                }
                else if (copy.IsSegmentGroupReference)
                {
                    SegmentGroupReference = new SegmentGroupLink(copy.SegmentGroupReference);
                }
            }
        }

        public SegmentGroupOrSegmentLink(SegmentLink segmentLink)
        {
            this.SegmentReference = segmentLink;
        }

        public SegmentGroupOrSegmentLink(SegmentGroupLink segmentGroupLink)
        {
            this.SegmentGroupReference = segmentGroupLink;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null links are left out of JSON, so a serialized node shows only the reference it holds.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SegmentGroupLink SegmentGroupReference { get; set; }
        
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SegmentLink SegmentReference { get; set; }
        
        [JsonIgnore]
        public SegmentDefinition Segment { get; set; }

        [JsonIgnore]
        public bool IsSegmentReference => this.SegmentReference != null;

        [JsonIgnore]
        public bool IsSegmentGroupReference => this.SegmentGroupReference != null;

        [JsonIgnore]
        public bool ContainsSegmentOrSegmentGroup => this.IsSegmentReference || this.IsSegmentGroupReference;

        #endregion

        #region Methods

        public List<SegmentLink> GetAllSegmentLink()
        {
            var segmentLinkList = new List<SegmentLink>();
            if (this.IsSegmentReference)
            {
                segmentLinkList.Add(this.SegmentReference);
            }
            else if (this.IsSegmentGroupReference && this.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segmentGroupOrSegmentReference in this.SegmentGroupReference.SegmentGroupOrSegmentReferences)
                {
                    // Recursion goes as deep as the group nesting, so group [A, group [B, C]]
                    // yields A, B, C.
                    segmentLinkList.AddRange(segmentGroupOrSegmentReference.GetAllSegmentLink());
                }
            }
            return segmentLinkList;
        }

        public SegmentLink GetFirstSegmentReference()
        {
            if (this.IsSegmentReference)
            {
                return SegmentReference;
            }
            else if (this.IsSegmentGroupReference)
            {
                return this.SegmentGroupReference.GetFirstSegmentReference();
            }
            // Reached only when neither link is set.
            return null;
        }

        public SegmentLink GetLastSegmentReference()
        {
            if (this.IsSegmentReference)
            {
                return SegmentReference;
            }
            else if (this.IsSegmentGroupReference)
            {
                return this.SegmentGroupReference.GetLastSegmentReference();
            }
            return null;
        }

        #endregion
    }
}
