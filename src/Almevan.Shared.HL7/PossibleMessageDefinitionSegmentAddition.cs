/*
 * Scores one candidate message definition for a proposed segment addition. The score depends on
 * where the added segment's name index places its neighbours. It starts at zero or at the given
 * value and only rises, through two methods: one judges the segment before and one the segment
 * after.
 */
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class PossibleMessageDefinitionSegmentAddition
    {
        private int _score;

        public PossibleMessageDefinitionSegmentAddition(PossibleMessageDefinition possibleMessageDefinition)
        {
            this.PossibleMessageDefinition = possibleMessageDefinition;
        }

        public PossibleMessageDefinitionSegmentAddition(PossibleMessageDefinition possibleMessageDefinition, int score) : this(possibleMessageDefinition)
        {
            _score = score;
        }

        #region Properties

        public PossibleMessageDefinition PossibleMessageDefinition { get; set; }

        public int Score
        {
            get { return _score; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds 2 when the index reports the segment before as DirectlyFollow and 1 for Follow. Any
        /// other position, or a null argument, adds nothing.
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
        /// Mirrors ProcessSegmentBefore for the segment after: DirectlyPrecede adds 2 and Precede
        /// adds 1. Running both raises the score by at most 4.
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
