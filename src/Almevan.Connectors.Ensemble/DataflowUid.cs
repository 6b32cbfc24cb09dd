/*
 * Holds a connection part and an interface part and converts them to and from one string joined by
 * "==". The string constructor splits at the first separator only, so either both parts are set or
 * neither is.
 */
namespace Almevan.Connectors.Ensemble
{
    public class DataflowUid
    {
        #region Constructors

        #region DataflowUid

        public DataflowUid()
        {
        }

        #endregion

        #region DataflowUid

        public DataflowUid(string dataAccessConnectionId, string interfaceId)
        {
            DataAccessConnectionId = dataAccessConnectionId;
            InterfaceId = interfaceId;
        }

        #endregion

        #region DataflowUid

        public DataflowUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                int index = uid.IndexOf("==");
                // Both sides of the separator must be non-empty. Example: "c1==i1==s1" gives "c1"
                // and "i1==s1", since InterfaceId takes everything after the first "==".
                if (index > 0 && (index + 2) < uid.Length)
                {
                    DataAccessConnectionId = uid.Substring(0, index);
                    InterfaceId = uid.Substring(index + 2);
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

        #endregion

        #region Methods

        #region GetUid

        public string GetUid()
        {
            // Null parts are written as empty text.
            return string.Format("{0}=={1}", DataAccessConnectionId, InterfaceId);
        }

        #endregion		

        #endregion
    }
}
