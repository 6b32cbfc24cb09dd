/*
 * Builds and parses a four-part key of connection, channel, segment and item ids joined by "==".
 * GetUid joins the four properties, and the string constructor splits a key back into them using
 * the separator positions from StringUtil.AllIndexOf. Parsing sets properties only when exactly
 * three separators are found, so other input leaves all four null.
 */
using Almevan.Shared.Util;


namespace Almevan.Connectors.Iguana
{
    public class DataflowSegmentItemUid
    {
        public DataflowSegmentItemUid()
        {            
        }

        public DataflowSegmentItemUid(string dataAccessConnectionId, string channelId, string segmentId, string itemId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            ChannelId = channelId;
            SegmentId = segmentId;
            ItemId = itemId;
        }

        public DataflowSegmentItemUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                var indexes = StringUtil.AllIndexOf(uid, "==");
                
                // Any "==" inside a part changes the count and the whole key is ignored. For
                // "c==ch==s==i" the separators sit at 1, 5 and 8, giving "c", "ch", "s" and "i".
                if (indexes.Count == 3)
                {
                    // A key that starts with "==" leaves DataAccessConnectionId null, though the
                    // later parts are still read.
                    if (indexes[0] > 0 && indexes[0] < uid.Length)
                    {
                        DataAccessConnectionId = uid.Substring(0, indexes[0]);
                    }

                    // A key ending in "==" still sets ChannelId but leaves SegmentId and ItemId
                    // null, because the inner check needs text after the last separator.
                    if (indexes[1] > indexes[0] && indexes[1] + 2 < uid.Length)
                    {                
                        ChannelId = uid.Substring(indexes[0] + 2, indexes[1] - indexes[0] - 2);

                        if (indexes[2] > indexes[1] && indexes[2] + 2 < uid.Length)
                        {                
                            SegmentId = uid.Substring(indexes[1] + 2, indexes[2] - indexes[1] - 2);
                            ItemId = uid.Substring(indexes[2] + 2);
                        }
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


        public string ItemId
        {
            get;
            set;
        }

        public string GetUid()
        {
            // Null properties format as empty text, so the result always has three separators even
            // when parts are missing.
            return string.Format("{0}=={1}=={2}=={3}", DataAccessConnectionId, ChannelId, SegmentId, ItemId);            
        }
    }
}
