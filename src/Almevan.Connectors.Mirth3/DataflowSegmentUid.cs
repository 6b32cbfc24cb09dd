using System.Collections.Generic;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// The connector item UID for Mirth Connect
    /// </summary>
    public class DataflowSegmentUid
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DataflowSegmentUid"/> class.
        /// </summary>
        public DataflowSegmentUid()
            :base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataflowSegmentUid"/> class.
        /// </summary>
        /// <param name="dataAccessConnectionId">THe data access connection id</param>
        /// <param name="channelId">The channel id</param>
        /// <param name="destinationId">The destination id</param>
        /// <param name="segmentId">The segment id</param>
        public DataflowSegmentUid(string dataAccessConnectionId, string channelId, string destinationId, string segmentId)
            : base()
        {
            this.DataAccessConnectionId = dataAccessConnectionId;
            this.ChannelId = channelId;
            this.DestinationId = destinationId;
            this.SegmentId = segmentId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataflowSegmentUid"/> class.
        /// </summary>
        /// <param name="uid">THe uid</param>
        public DataflowSegmentUid(string uid)
           : base()
        {
            if (!string.IsNullOrEmpty(uid))
            {
                List<int> occurrences = StringUtil.AllIndexOf(uid, "==");
                if (occurrences.Count == 3)
                {
                    if (occurrences[0] > 0 && occurrences[0] < uid.Length)
                    {
                        DataAccessConnectionId = uid.Substring(0, occurrences[0]);
                    }
                    if (occurrences[1] > occurrences[0] && occurrences[1] + 2 < uid.Length)
                    {
                        ChannelId = uid.Substring(occurrences[0] + 2, occurrences[1] - occurrences[0] - 2);
                        if (occurrences[2] > occurrences[1] && occurrences[2] + 2 < uid.Length)
                        {
                            DestinationId = uid.Substring(occurrences[1] + 2, occurrences[2] - occurrences[1] - 2);
                            SegmentId = uid.Substring(occurrences[2] + 2);

                        }
                    }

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

        /// <summary>
        /// Gets or sets the destination id.
        /// </summary>
        /// <value>The destination id.</value>
        public string DestinationId { get; set; }

        /// <summary>
        /// Gets or sets the segment id.
        /// </summary>
        /// <value>The segment id.</value>
        public string SegmentId { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Gets the UID.
        /// </summary>
        /// <returns>The uid.</returns>
        public string GetUid()
        {
            return string.Format("{0}=={1}=={2}=={3}", this.DataAccessConnectionId, this.ChannelId, this.DestinationId, this.SegmentId);
        }

        #endregion
    }
}
