using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// The connector item UID for Mirth Connect
    /// </summary>
    public class NetworkConnectionImportUid 
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionImportUid"/> class.
        /// </summary>
        public NetworkConnectionImportUid()
            :base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionImportUid"/> class.
        /// </summary>
        /// <param name="dataAccessConnectionId">THe data access connection id</param>
        /// <param name="channelId">The channel id</param>
        public NetworkConnectionImportUid(string dataAccessConnectionId, string channelId)
            : base()
        {
            this.DataAccessConnectionId = dataAccessConnectionId;
            this.ChannelId = channelId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionImportUid"/> class.
        /// </summary>
        /// <param name="uid">THe uid</param>
        public NetworkConnectionImportUid(string uid)
           : base()
        {
            if (!string.IsNullOrEmpty(uid))
            {
                int delimiterOccurence = uid.IndexOf("==");
                if (delimiterOccurence > 0 && delimiterOccurence + 2 < uid.Length)
                {
                    DataAccessConnectionId = uid.Substring(0, delimiterOccurence);
                    this.ChannelId = uid.Substring(delimiterOccurence + 2);
                }
            }           
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data access connection id.
        /// </summary>
        /// <value>The data access connection id.</value>
        public string DataAccessConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the channel id.
        /// </summary>
        /// <value>The channel id.</value>
        public string ChannelId { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Gets the UID.
        /// </summary>
        /// <returns>The uid.</returns>
        public string GetUid()
        {
            return string.Format("{0}=={1}", this.DataAccessConnectionId, this.ChannelId);
        }

        #endregion
    }
}
