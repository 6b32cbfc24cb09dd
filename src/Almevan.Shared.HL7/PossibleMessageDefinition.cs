/*
 * Tracks one candidate message structure during segment matching. It holds the definition, segment
 * additions paired with their validation errors, valid segment pointers, segments used, and
 * segments used in every case so far. The Add methods create their lists on first use, so callers
 * need not set them up. SegmentPosition flattens the definition's segment tree into one cached
 * string, recursing into groups through GetHashCodeSegmentGroup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class PossibleMessageDefinition
    {
        #region Fields

        /// <summary>
        /// Cache for SegmentPosition. Null means it is not built yet, so it is filled on the first
        /// read and never rebuilt after that.
        /// </summary>
        private string _segmentPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// Copies a candidate so the two can diverge. The added and valid-pointer lists go into new
        /// lists, so adding to the copy leaves the source lists untouched. A null source list
        /// becomes empty, and a null copy leaves every property at its default.
        /// </summary>
        public PossibleMessageDefinition(PossibleMessageDefinition copy)
        {
            if (copy != null)
            {
                this.MessageDefinition = new MessageDefinition(copy.MessageDefinition);
                this.AddedSegments = copy.AddedSegments != null ? new List<KeyValuePair<MessageSegmentValidationError, SegmentLink>>(copy.AddedSegments) : new List<KeyValuePair<MessageSegmentValidationError, SegmentLink>>();
                this.ValidSegmentPointers = copy.ValidSegmentPointers != null ? new List<SegmentPointer>(copy.ValidSegmentPointers) : new List<SegmentPointer>();
            }
        }

        public PossibleMessageDefinition(MessageDefinition messageDefinition)
        {
            this.MessageDefinition = messageDefinition;
            this.AddedSegments = new List<KeyValuePair<MessageSegmentValidationError, SegmentLink>>();
            this.UsedSegments = new List<SegmentLink>();
        }

        public PossibleMessageDefinition(MessageDefinition messageDefinition, KeyValuePair<MessageSegmentValidationError, SegmentLink> addedSegment) : this(messageDefinition)
        {
            this.AddedSegments.Add(addedSegment);
        }

        #endregion

        #region Properties

        public MessageDefinition MessageDefinition { get; set; }

        public List<KeyValuePair<MessageSegmentValidationError, SegmentLink>> AddedSegments { get; set; }

        public List<SegmentPointer> ValidSegmentPointers { get; set; }

        public List<SegmentLink> UsedSegments { get; set; }
        public List<SegmentLink> AlwaysUsedSegments { get; set; }

        public bool IsInvalid { get; set; }

        /// <summary>
        /// Joins segment names in order and wraps each group in braces, recursing for nested
        /// groups. For example, an MSH definition followed by PID and a group of OBR and OBX gives
        /// MSHPID{OBROBX}. The string is built once, so later changes to MessageDefinition do not
        /// alter it. With no definition it returns null and tries again on the next read.
        /// </summary>
        public string SegmentPosition
        {
            get
            {
                if (_segmentPosition == null && MessageDefinition != null)
                {
                    var sb = new StringBuilder();

                    if (MessageDefinition.ContainsSegmentReference)
                    {
                        sb.Append(MessageDefinition.SegmentReference.Name);
                    }

                    if (MessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                    {
                        foreach (var segmentGroupOrSegmentLink in MessageDefinition.SegmentGroupOrSegmentReferences)
                        {
                            if (segmentGroupOrSegmentLink.IsSegmentReference)
                            {
                                sb.Append(segmentGroupOrSegmentLink.SegmentReference.Name);
                            }
                            else if (segmentGroupOrSegmentLink.IsSegmentGroupReference)
                            {
                                sb.Append("{");
                                sb.Append(GetHashCodeSegmentGroup(segmentGroupOrSegmentLink.SegmentGroupReference));
                                sb.Append("}");
                            }
                        }
                    }

                    _segmentPosition = sb.ToString();
                }
                return _segmentPosition;
            }
        }

        #endregion

        #region Methods

        public void AddSegmentValidation(KeyValuePair<MessageSegmentValidationError, SegmentLink> segment)
        {
            if (AddedSegments == null)
            {
                AddedSegments = new List<KeyValuePair<MessageSegmentValidationError, SegmentLink>>();
            }
            AddedSegments.Add(segment);
        }

        public void AddValidSegments(List<SegmentPointer> segmentPointers)
        {
            if (ValidSegmentPointers == null)
            {
                ValidSegmentPointers = new List<SegmentPointer>();
            }
            ValidSegmentPointers.AddRange(segmentPointers);
        }

        public void AddUsedSegmentLink(List<SegmentLink> segments)
        {
            if (UsedSegments == null)
            {
                UsedSegments = new List<SegmentLink>();
            }
            // The equality check keeps the list free of duplicates, so repeated calls build a
            // union of all links passed.
            foreach (var segment in segments)
            {
                if (!UsedSegments.Contains(segment))
                {
                    UsedSegments.Add(segment);
                }
            }
        }

        /// <summary>
        /// Keeps only the links found in every list passed so far. The first call takes the
        /// distinct links, and later calls drop any link missing from the new list. For example,
        /// [A, B, B] gives [A, B], and a following [B, C] gives [B]. Once the list is empty it
        /// stays empty.
        /// </summary>
        public void AddAlwaysUsedSegments(List<SegmentLink> segments)
        {
            if (AlwaysUsedSegments == null)
            {
                AlwaysUsedSegments = segments.Distinct().ToList();
            }
            else
            {
                var newAlwaysUsedSegments = new List<SegmentLink>();
                foreach (var segment in AlwaysUsedSegments)
                {
                    if (segments.Contains(segment))
                    {
                        newAlwaysUsedSegments.Add(segment);
                    }
                }
                AlwaysUsedSegments = newAlwaysUsedSegments;
            }
        }

        /// <summary>
        /// Does nothing before the first AddAlwaysUsedSegments call, and removes the first equal
        /// entry only.
        /// </summary>
        public void RemoveAlwaysUsedSegment(SegmentLink segmentLink)
        {
            if (AlwaysUsedSegments != null)
            {
                AlwaysUsedSegments.Remove(segmentLink);
            }
        }

        /// <summary>
        /// Builds the inner text of one group in the same form as SegmentPosition, calling itself
        /// for nested groups. The caller adds the braces, so an empty group shows as {}.
        /// </summary>
        private StringBuilder GetHashCodeSegmentGroup(SegmentGroupLink group)
        {
            var sb = new StringBuilder();

            if (group.ContainsSegmentGroupOrSegmentReferences)
            {
                foreach (var segGroupOrSeg in group.SegmentGroupOrSegmentReferences)
                {
                    if (segGroupOrSeg.IsSegmentReference)
                    {
                        sb.Append(segGroupOrSeg.SegmentReference.Name);
                    }
                    else if (segGroupOrSeg.IsSegmentGroupReference)
                    {
                        sb.Append("{");
                        sb.Append(GetHashCodeSegmentGroup(segGroupOrSeg.SegmentGroupReference));
                        sb.Append("}");
                    }
                }
            }

            return sb;
        }

        #endregion
    }
}
