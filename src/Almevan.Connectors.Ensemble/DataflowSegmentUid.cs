/*
 * Holds the three parts of a segment key (connection, interface, segment) and converts between
 * them and one string joined by "==". GetUid builds the string. The string constructor splits it
 * at the separator positions from StringUtil.AllIndexOf and leaves any part it cannot place as
 * null.
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Shared.Util;
    using System.Collections.Generic;

    public class DataflowSegmentUid
    {
        #region Constructors

        #region DataflowSegmentUid

        public DataflowSegmentUid()
        {
        }

        #endregion

        #region DataflowSegmentUid

        public DataflowSegmentUid(string dataAccessConnectionId, string interfaceId, string segmentId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            InterfaceId = interfaceId;
            SegmentId = segmentId;
        }

        #endregion

        #region DataflowSegmentUid

        public DataflowSegmentUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                List<int> indexes = StringUtil.AllIndexOf(uid, "==");
                // Exactly two separators are required, so a four-part segment-item string leaves
                // all parts null here. Example: "c1==i1==s1" has separators at 2 and 6, giving
                // "c1", "i1" (start 4, length 2) and "s1".
                if (indexes.Count == 2)
                {
                    if (indexes[0] > 0 && indexes[0] < uid.Length)
                    {
                        DataAccessConnectionId = uid.Substring(0, indexes[0]);
                    }
                    // InterfaceId and SegmentId are set together, and only when text follows the
                    // second separator; SegmentId takes all of that text.
                    if (indexes[1] > indexes[0] && (indexes[1] + 2) < uid.Length)
                    {
                        InterfaceId = uid.Substring(indexes[0] + 2, indexes[1] - indexes[0] - 2);
                        SegmentId = uid.Substring(indexes[1] + 2);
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

        #endregion

        #region Methods

        #region GetUid

        public string GetUid()
        {
            // Null parts are written as empty text.
            return string.Format("{0}=={1}=={2}", DataAccessConnectionId, InterfaceId, SegmentId);
        }

        #endregion		

        #endregion
    }
}
