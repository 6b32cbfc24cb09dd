/*
 * Builds and parses a two-part key of a connection id and a channel id joined by "==", with GetUid
 * and the string constructor as inverse steps.
 */
namespace Almevan.Connectors.Iguana
{
    public class DataflowUid
    {
        public DataflowUid()
        {            
        }

        public DataflowUid(string dataAccessConnectionId, string channelId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            ChannelId = channelId;
        }

        public DataflowUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                // Only the first separator splits the key, so "a==b==c" gives "a" and "b==c".
                int separatorIndex = uid.IndexOf("==");
                // A key with nothing before or after the separator, or none at all, leaves both
                // properties null.
                if (separatorIndex > 0 && separatorIndex + 2 < uid.Length)
                {
                    DataAccessConnectionId = uid.Substring(0, separatorIndex);
                    ChannelId = uid.Substring(separatorIndex + 2);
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


        public string GetUid()
        {
            return string.Format("{0}=={1}", DataAccessConnectionId, ChannelId);
        }
    }
}
