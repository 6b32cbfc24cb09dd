/*
 * Holds the four parts of a segment-item key (connection, interface, segment, item) and converts
 * between them and one string in which they are joined by "==". GetUid builds that string in
 * order. The string constructor splits it again at the separator positions reported by
 * StringUtil.AllIndexOf, and leaves any part it cannot place as null.
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Shared.Util;
    using System.Collections.Generic;

    public class DataflowSegmentItemUid
    {
        #region Constructors

        #region DataflowSegmentItemUid

        public DataflowSegmentItemUid()
        {
        }

        #endregion

        #region DataflowSegmentItemUid

        public DataflowSegmentItemUid(string dataAccessConnectionId, string interfaceId, string segmentId, string itemId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            InterfaceId = interfaceId;
            SegmentId = segmentId;
            ItemId = itemId;
        }

        #endregion

        #region DataflowSegmentItemUid

        public DataflowSegmentItemUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                // Only a string with exactly three separators is parsed; any other count leaves
                // every part null. Example: "c1==i1==s1==42" has separators at 2, 6 and 10, giving
                // "c1", "i1" (start 4, length 6-2-2), "s1" (start 8, length 2) and "42".
                List<int> indexes = StringUtil.AllIndexOf(uid, "==");
                if (indexes.Count == 3)
                {
                    // A separator at position 0 leaves DataAccessConnectionId null, but the later
                    // parts are still read.
                    if (indexes[0] > 0 && indexes[0] < uid.Length)
                    {
                        DataAccessConnectionId = uid.Substring(0, indexes[0]);
                    }
                    if (indexes[1] > indexes[0] && (indexes[1] + 2) < uid.Length)
                    {
                        InterfaceId = uid.Substring(indexes[0] + 2, indexes[1] - indexes[0] - 2);
                        // Without text after the third separator, InterfaceId is set but SegmentId
                        // and ItemId stay null.
                        if (indexes[2] > (indexes[1]) && (indexes[2] + 2) < uid.Length)
                        {
                            SegmentId = uid.Substring(indexes[1] + 2, indexes[2] - indexes[1] - 2);
                            ItemId = uid.Substring(indexes[2] + 2);
                        }
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Properties

        #region DataAccessConnectionId

        public string DataAccessConnectionId
        {
            get;
            set;
        }

        #endregion

        #region InterfaceId

        public string InterfaceId
        {
            get;
            set;
        }

        #endregion

        #region SegmentId

        public string SegmentId
        {
            get;
            set;
        }

        #endregion

        #region ItemId

        public string ItemId
        {
            get;
            set;
        }

        #endregion		

        #endregion

        #region Methods

        #region GetUid

        public string GetUid()
        {
            // string.Format writes null parts as empty text, so an empty connection part parses
            // back as null rather than empty.
            return string.Format("{0}=={1}=={2}=={3}", DataAccessConnectionId, InterfaceId, SegmentId, ItemId);
        }

        #endregion		

        #endregion
    }
}
