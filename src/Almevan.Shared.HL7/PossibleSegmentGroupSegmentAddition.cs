/*
 * Scores placing one segment inside a segment group. It holds the group link, the segment link and
 * two flags marking the spot as the group's first or last element. The flags are only stored and
 * do not affect the score. The score starts at zero or the given value, and each neighbour adds 1
 * or 2 by the same rules as the message-definition scoring.
 */
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class PossibleSegmentGroupSegmentAddition
    {
        private int _score;

        public PossibleSegmentGroupSegmentAddition(SegmentGroupLink segmentGroupLink, SegmentLink segmentLink)
        {
            SegmentGroupLink = segmentGroupLink;
            SegmentLink = segmentLink;
        }

        public PossibleSegmentGroupSegmentAddition(SegmentGroupLink segmentGroupLink, SegmentLink segmentLink, int score) : this(segmentGroupLink, segmentLink)
        {
            _score = score;
        }

        #region Properties

        public SegmentGroupLink SegmentGroupLink { get; set; }
        public SegmentLink SegmentLink { get; set; }
        public bool FirstElementOfGroup { get; set; }
        public bool LastElementOfGroup { get; set; }

        public int Score
        {
            get { return _score; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the segment before against the added segment's index. DirectlyFollow adds 2 and
        /// Follow adds 1, while any other position or a null argument adds nothing.
        /// </summary>
        public void ProcessSegmentBefore(SegmentNameIndex addedSegmentNameIndex, SegmentLink segmentLinkBefore)
        {
            if (addedSegmentNameIndex != null && segmentLinkBefore != null)
            {
                var position = addedSegmentNameIndex.GetSegmentPosition(segmentLinkBefore.Name);
                switch (position)
                {
                    case SegmentNameIndexPosition.Follow:
                        _score++;
                        break;

                    case SegmentNameIndexPosition.DirectlyFollow:
                        _score += 2;
                        break;
                }
            }
        }

        /// <summary>
        /// Does the same for the segment after, with DirectlyPrecede adding 2 and Precede adding 1.
        /// A rise of 4 from both calls means each neighbour got the direct position.
        /// </summary>
        public void ProcessSegmentAfter(SegmentNameIndex addedSegmentNameIndex, SegmentLink segmentLinkAfter)
        {
            if (addedSegmentNameIndex != null && segmentLinkAfter != null)
            {
                var position = addedSegmentNameIndex.GetSegmentPosition(segmentLinkAfter.Name);
                switch (position)
                {
                    case SegmentNameIndexPosition.Precede:
                        _score++;
                        break;

                    case SegmentNameIndexPosition.DirectlyPrecede:
                        _score += 2;
                        break;
                }
            }
        }

        #endregion
    }
}
