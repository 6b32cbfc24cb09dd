/*
 * Plain settings bag for a database channel source, read and written by XmlSerializer through
 * ChannelSource.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From Database" channel source.
    /// </summary>
    public class ChannelSourceFromDatabase
    {
        public DatabaseAPI SrcDatabaseApi { get; set; }

        public string SrcDatabasePassword { get; set; }

        public string SrcDatabaseUserName { get; set; }

        public string SrcDataSource { get; set; }

        public string SrcGeneratorVmdPath { get; set; }

        /// <summary>
        /// SrcMaxReconnectsChoiceBox and SrcMaxReconnects are separate values, and nothing in this
        /// class links them.
        /// </summary>
        public MaxReconnectsType SrcMaxReconnectsChoiceBox { get; set; }

        public bool SrcOrderByColumn { get; set; }

        public string SrcOrderColumnName { get; set; }

        public OrderDirectionType SrcOrderDescending { get; set; }

        /// <summary>
        /// Field initializers give the defaults: timeout, poll time and reconnect interval 10000,
        /// and maximum reconnects 60. XmlSerializer builds the object with the default constructor,
        /// so an element missing from the XML keeps these values rather than 0.
        /// </summary>
        private int _srcDatabaseTimeout = 10000;
        public int SrcDatabaseTimeout
        {
            get { return _srcDatabaseTimeout; }
            set { _srcDatabaseTimeout = value; }
        }

        private int _srcMaxReconnects = 60;
        public int SrcMaxReconnects
        {
            get { return _srcMaxReconnects; }
            set { _srcMaxReconnects = value; }
        }

        private int _srcPollTime = 10000;
        public int SrcPollTime
        {
            get { return _srcPollTime; }
            set { _srcPollTime = value; }
        }

        private int _srcReconnectInterval = 10000;
        public int SrcReconnectInterval
        {
            get { return _srcReconnectInterval; }
            set { _srcReconnectInterval = value; }
        }
    }
}
