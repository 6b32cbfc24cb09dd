/*
 * Decides whether a segment or segment group link may repeat. It does this by reading the link's
 * Max string.
 */
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Util
{
    public static class IsRepeatableUtil
    {
        public static bool IsRepeatable(this SegmentGroupOrSegmentLink segmentGroupOrSegmentLink)
        {
            // A mixed link forwards to whichever reference IsSegmentReference says it holds.
            return !segmentGroupOrSegmentLink.IsSegmentReference ? segmentGroupOrSegmentLink.SegmentGroupReference.IsRepeatable() : segmentGroupOrSegmentLink.SegmentReference.IsRepeatable();
        }

        public static bool IsRepeatable(this SegmentLink segmentLink)
        {
            return IsRepeatable(segmentLink.Max);
        }

        public static bool IsRepeatable(this SegmentGroupLink segmentGroupLink)
        {
            return IsRepeatable(segmentGroupLink.Max);
        }

        private static bool IsRepeatable(string max)
        {
            // Only a result above 1 counts as repeatable. For example, Max "1" gives false and Max
            // "2" gives true.
            return max.TryParseInt(int.MaxValue) > 1;
        }
    }
}
