/*
 * Holds one entry of a message's or a group's content, which is either a segment link or a segment
 * group link; the two Is properties show which one is set.
 */
namespace Almevan.Connectors.HL7
{
    public class BaseSegmentGroupOrSegmentLink
    {
        public BaseSegmentGroupOrSegmentLink()
        {
        }

        /// <summary>
        /// When both links are set, only the segment link is copied, because that check runs first.
        /// A source holding neither copies as empty.
        /// </summary>
        public BaseSegmentGroupOrSegmentLink(BaseSegmentGroupOrSegmentLink copy)
        {
            if (copy != null)
            {
                if (copy.IsSegmentReference)
                {
                    SegmentReference = new BaseSegmentLink(copy.SegmentReference);
                }
                else if (copy.IsSegmentGroupReference)
                {
                    SegmentGroupReference = new BaseSegmentGroupLink(copy.SegmentGroupReference);
                }
            }
        }

        public BaseSegmentGroupLink SegmentGroupReference { get; set; }

        public BaseSegmentLink SegmentReference { get; set; }

        public bool IsSegmentReference
        {
            get { return SegmentReference != null; }
        }

        public bool IsSegmentGroupReference
        {
            get { return SegmentGroupReference != null; }
        }
    }
}
