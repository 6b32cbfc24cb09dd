/*
 * Pairs each segment pointer with the message pointer it came from and groups those pairs by
 * segment name. GetMaximumFieldQuantity then gives the largest MaxFieldId within one such group.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public class MessageSegmentPointerPair
    {
        #region Properties

        public MessagePointer MessagePointer { get; set; }

        public SegmentPointer SegmentPointer { get; set; }

        #endregion

        #region Constructor

        public MessageSegmentPointerPair()
        {
        }

        public MessageSegmentPointerPair(MessagePointer messagePointer, SegmentPointer segmentPointer)
        {
            MessagePointer = messagePointer;
            SegmentPointer = segmentPointer;
        }

        public static Dictionary<string, List<MessageSegmentPointerPair>> ExtractSegmentFromMessage(List<MessagePointer> messagePointers)
        {
            var ret = new Dictionary<string, List<MessageSegmentPointerPair>>();
            if (messagePointers != null && messagePointers.Count > 0)
            {
                // SelectMany turns each message into one pair per segment, keeping message order
                // and then segment order; ToLookup groups the pairs by segment name, so a name
                // that occurs in several messages collects the pairs from all of them.
                foreach(var g in messagePointers.SelectMany(m => m.SegmentPointers, (m, s) => new MessageSegmentPointerPair(m, s)).ToLookup(p => p.SegmentPointer.Name, p => p))
                {
                    ret[g.Key] = g.ToList();
                }
            }
            if (ret.Count > 0)
            {
                // The dictionary is rebuilt from the name-sorted sequence, so its entries are
                // added in ascending segment-name order.
                ret = ret.OrderBy(s => s.Key).ToDictionary(p => p.Key, p => p.Value);
            }
            return ret;
        }

        /// <summary>
        /// Returns 0 for a null or empty list, or when every SegmentPointer is null; MaxFieldId
        /// values 5, 12 and 7 give 12. Because the start value is 0, negative ids never lower the
        /// result.
        /// </summary>
        public static int GetMaximumFieldQuantity(List<MessageSegmentPointerPair> segmentPointers)
        {
            var maxFieldQuantity = 0;
            if (segmentPointers != null)
            {
                foreach (var pair in segmentPointers)
                {
                    if (pair.SegmentPointer != null)
                    {
                        maxFieldQuantity = System.Math.Max(pair.SegmentPointer.MaxFieldId, maxFieldQuantity);
                    }
                }
            }
            return maxFieldQuantity;
        }


        #endregion Constructor
    }
}
