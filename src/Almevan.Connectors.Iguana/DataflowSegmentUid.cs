/*
 * Builds and parses a three-part key of connection, channel and segment ids joined by "==". GetUid
 * joins the properties, and the string constructor splits them back at the separator positions
 * from StringUtil.AllIndexOf.
 */
using Almevan.Shared.Util;


namespace Almevan.Connectors.Iguana
{
    public class DataflowSegmentUid
    {
        public DataflowSegmentUid()
        {            
        }

        public DataflowSegmentUid(string dataAccessConnectionId, string channelId, string segmentId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            ChannelId = channelId;
            SegmentId = segmentId;            
        }

        public DataflowSegmentUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                var indexes = StringUtil.AllIndexOf(uid, "==");

                // Only a key with exactly two separators is read; for "a==b==c" the positions are
                // 1 and 4, giving "a", "b" and "c", while any other count leaves every property
                // null.
                if (indexes.Count == 2)
                {
                    if (indexes[0] > 0 && indexes[0] < uid.Length)
                    {
                        DataAccessConnectionId = uid.Substring(0, indexes[0]);
                    }

                    // Needs text after the second separator; a trailing "==" leaves ChannelId and
                    // SegmentId null while DataAccessConnectionId may still be set.
                    if (indexes[1] > indexes[0] && indexes[1] + 2 < uid.Length)
                    {
                        ChannelId = uid.Substring(indexes[0] + 2, indexes[1] - indexes[0] - 2);
                        SegmentId = uid.Substring(indexes[1] + 2);
                    }
                }
            }
        }

        public string DataAccessConnectionId
        {
            get;
            set;
        }


        public string ChannelId
        {
            get;
            set;
        }


        public string SegmentId
        {
            get;
            set;
        }


        public string GetUid()
        {
            // The output has the same shape as a DiagramItemUid key, so the string alone does not
            // show which type made it.
            return string.Format("{0}=={1}=={2}", DataAccessConnectionId, ChannelId, SegmentId);
        }
    }
}
