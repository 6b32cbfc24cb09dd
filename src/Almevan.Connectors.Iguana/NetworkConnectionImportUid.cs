/*
 * Builds and parses a two-part key of a connection id and a channel id joined by "==". GetUid
 * joins the two properties, and the string constructor splits a key back into them.
 */
namespace Almevan.Connectors.Iguana
{
    public class NetworkConnectionImportUid
    {
        public NetworkConnectionImportUid()
        {            
        }

        public NetworkConnectionImportUid(string dataAccessConnectionId, string channelId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            ChannelId = channelId;
        }

        public NetworkConnectionImportUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                // The key is split at the first "==" only, so "a==b==c" gives "a" and "b==c".
                int SeparatorIndex = uid.IndexOf("==");
                // Empty text on either side of the separator, or no separator at all, leaves both
                // properties null.
                if (SeparatorIndex > 0 && SeparatorIndex + 2 < uid.Length)
                {
                    DataAccessConnectionId = uid.Substring(0, SeparatorIndex);
                    ChannelId = uid.Substring(SeparatorIndex + 2);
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
