/*
 * Joins a data access connection id and an interface id with "==" into one string, and splits such
 * a string back into both parts.
 */
namespace Almevan.Connectors.Ensemble
{
    public class NetworkConnectionImportUid
    {
        #region Constructor

        public NetworkConnectionImportUid() { }

        public NetworkConnectionImportUid(string dataAccessConnectionId, string interfaceId)
        {
            this.DataAccessConnectionId = dataAccessConnectionId;
            this.InterfaceId = interfaceId;
        }

        public NetworkConnectionImportUid(string uid)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                var index = uid.IndexOf(this.Delimiter);

                // The 2 is the delimiter's length, so at least one character must follow "==".
                // "C==I" splits into "C" and "I", but "C==" and "==I" leave both properties null.
                if (index > 0 && index + 2 < uid.Length)
                {
                    this.DataAccessConnectionId = uid.Substring(0, index);
                    this.InterfaceId = uid.Substring(index + this.Delimiter.Length);
                }
            }
        }

        #endregion


        #region Fields
        private readonly string Delimiter = "==";
        #endregion


        #region Properties

        public string DataAccessConnectionId { get; set; }

        public string InterfaceId { get; set; }
        #endregion


        #region Methods
        public string GetUid()
        {
            // Null parts format as empty text, so an empty object gives "==".
            return string.Format("{0}{1}{2}", this.DataAccessConnectionId, this.Delimiter, this.InterfaceId);
        }
        #endregion
    }
}
