namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System.Xml;
    using System.Xml.Schema;
    using Almevan.Shared.Util;
    using System.Xml.Serialization;

    /// <summary>
    /// The channel status data class.
    /// </summary>
    public class ChannelStatusData : IXmlSerializable
    {
        private ChannelEndPointStatus _sourceEndPointStatus;
        private ChannelFilterStatus _filterStatus;
        private ChannelEndPointStatus _destinationEndPointStatus;

        #region Fields

        /// <summary>
        /// The count of error property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_COUNT_OF_ERROR = "CountOfError";

        /// <summary>
        /// The last activity time stamp property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_LAST_ACTIVITY_TIME_STAMP = "LastActivityTimeStamp";

        /// <summary>
        /// The inbound tps property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_INBOUND_TPS = "InboundTps";

        /// <summary>
        /// The outbound tps property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_OUTBOUND_TPS = "OutboundTps";

        /// <summary>
        /// The count of remaining property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_COUNT_OF_REMAINING = "CountOfRemaining";

        /// <summary>
        /// The count of processed property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_COUNT_OF_PROCESSED = "CountOfProcessed";

        /// <summary>
        /// The count of current processed property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_COUNT_OF_CURRENT_PROCESSED = "CountOfCurrentProcessed";

        /// <summary>
        /// The count of enqueued property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_COUNT_OF_ENQUEUED = "CountOfEnqueued";

        /// <summary>
        /// Tha clear channel errors busy property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_CLEAR_CHANNEL_ERRORS_BUSY = "ClearChannelErrorsBusy";

        /// <summary>
        /// The is running property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_IS_RUNNING = "IsRunning";

        /// <summary>
        /// The green light property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_GREEN_LIGHT = "GreenLight";

        /// <summary>
        /// The yellow light property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_YELLOW_LIGHT = "YellowLight";

        /// <summary>
        /// The red light property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_RED_LIGHT = "RedLight";

        /// <summary>
        /// The off light property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_OFF_LIGHT = "OffLight";

        /// <summary>
        /// The live status property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_LIVE_STATUS = "LiveStatus";

        /// <summary>
        /// The source tool tip property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_SOURCE_TOOLTIP = "SourceTooltip";

        /// <summary>
        /// The destination tool tip property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_DESTINATION_TOOLTIP = "DestinationTooltip";

        /// <summary>
        /// The filter tool tip property element name.
        /// </summary>
        public const string XML_ATTRIBUTE_FILTER_TOOLTIP = "FilterTooltip";

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Gets or sets the count of error.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ERROR)]
        public string CountOfError { get; set; }

        /// <summary>
        /// Gets or sets the last activity time stamp.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_LAST_ACTIVITY_TIME_STAMP)]
        public string LastActivityTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the inbound tps.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_INBOUND_TPS)]
        public string InboundTps { get; set; }

        /// <summary>
        /// Gets or sets the outbound tps.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_OUTBOUND_TPS)]
        public string OutboundTps { get; set; }

        /// <summary>
        /// Gets or sets the count of remaining.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_REMAINING)]
        public string CountOfRemaining { get; set; }

        /// <summary>
        /// Gets or sets the count of processed.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_PROCESSED)]
        public string CountOfProcessed { get; set; }

        /// <summary>
        /// Gets or sets the count of current processed.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_CURRENT_PROCESSED)]
        public string CountOfCurrentProcessed { get; set; }

        /// <summary>
        /// Gets or sets the count of enqueued.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ENQUEUED)]
        public string CountOfEnqueued { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether clear channel errors busy.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_CLEAR_CHANNEL_ERRORS_BUSY)]
        public bool ClearChannelErrorsBusy { get; set; }

        /// <summary>
        /// Gets or sets the is running.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_IS_RUNNING)]
        public int IsRunning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether green light.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_GREEN_LIGHT)]
        public bool GreenLight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether yellow light.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_YELLOW_LIGHT)]
        public bool YellowLight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether red light.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_RED_LIGHT)]
        public bool RedLight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether off light.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_OFF_LIGHT)]
        public bool OffLight { get; set; }

        /// <summary>
        /// Gets or sets the live status.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_LIVE_STATUS)]
        public string LiveStatus { get; set; }

        /// <summary>
        /// Gets or sets the source tool tip.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_SOURCE_TOOLTIP)]
        public string SourceTooltip { get; set; }

        /// <summary>
        /// Gets or sets the destination tool tip.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_DESTINATION_TOOLTIP)]
        public string DestinationTooltip { get; set; }

        /// <summary>
        /// Gets or sets the filter tool tip.
        /// </summary>
        [XmlElement(ElementName = ChannelStatusData.XML_ATTRIBUTE_FILTER_TOOLTIP)]
        public string FilterTooltip { get; set; }

        /// <summary>
        /// Gets or sets the additional fields.
        /// </summary>
        [XmlElement(ElementName = "AdditionalFields")]
        public ChannelStatusAdditionalFields AdditionalFields { get; set; }

        /// <summary>
        /// Gets the source end point status.
        /// </summary>
        public ChannelEndPointStatus SourceEndPointStatus
        {
            get
            {
                if (this._sourceEndPointStatus == null)
                {
                    this._sourceEndPointStatus = new ChannelEndPointStatus(this.SourceTooltip);
                }

                return this._sourceEndPointStatus;
            }
        }

        /// <summary>
        /// Gets the filter status.
        /// </summary>
        public ChannelFilterStatus FilterStatus
        {
            get
            {
                if (this._filterStatus == null)
                {
                    this._filterStatus = new ChannelFilterStatus(this.FilterTooltip);
                }

                return this._filterStatus;
            }
        }

        public ChannelEndPointStatus DestinationEndPointStatus
        {
            get
            {
                if (this._destinationEndPointStatus == null)
                {
                    this._destinationEndPointStatus = new ChannelEndPointStatus(this.DestinationTooltip);
                }

                return this._destinationEndPointStatus;
            }
        }

        #endregion Properties

        #region Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            //*** based on ReadXmlFormat based on C# In A Nutshell book
            //*** Read the element into the property:
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool willBeEmptyElementData = reader.IsEmptyElement;

                this.CountOfError = reader[ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ERROR];
                this.LastActivityTimeStamp = reader[ChannelStatusData.XML_ATTRIBUTE_LAST_ACTIVITY_TIME_STAMP];
                this.InboundTps = reader[ChannelStatusData.XML_ATTRIBUTE_INBOUND_TPS];
                this.OutboundTps = reader[ChannelStatusData.XML_ATTRIBUTE_OUTBOUND_TPS];
                this.CountOfRemaining = reader[ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_REMAINING];
                this.CountOfProcessed = reader[ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_PROCESSED];
                this.CountOfCurrentProcessed = reader[ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_CURRENT_PROCESSED];
                this.CountOfEnqueued = reader[ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ENQUEUED];
                this.ClearChannelErrorsBusy = reader[ChannelStatusData.XML_ATTRIBUTE_CLEAR_CHANNEL_ERRORS_BUSY].TryParseBool();
                this.IsRunning = reader[ChannelStatusData.XML_ATTRIBUTE_IS_RUNNING].TryParseInt();
                this.GreenLight = reader[ChannelStatusData.XML_ATTRIBUTE_GREEN_LIGHT].TryParseBool();
                this.YellowLight = reader[ChannelStatusData.XML_ATTRIBUTE_YELLOW_LIGHT].TryParseBool();
                this.RedLight = reader[ChannelStatusData.XML_ATTRIBUTE_RED_LIGHT].TryParseBool();
                this.OffLight = reader[ChannelStatusData.XML_ATTRIBUTE_OFF_LIGHT].TryParseBool();
                this.LiveStatus = reader[ChannelStatusData.XML_ATTRIBUTE_LIVE_STATUS];
                this.SourceTooltip = reader[ChannelStatusData.XML_ATTRIBUTE_SOURCE_TOOLTIP];
                this.DestinationTooltip = reader[ChannelStatusData.XML_ATTRIBUTE_DESTINATION_TOOLTIP];
                this.FilterTooltip = reader[ChannelStatusData.XML_ATTRIBUTE_FILTER_TOOLTIP];
                
                /// Starts reading other XML element.
                /// no effect with the xml files available but this is from the function inheriance of IXmlSerializable
                reader.ReadStartElement();

                //skip the end tag
                if (!willBeEmptyElementData)
                {
                    //skip all the extra child elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ERROR, this.CountOfError);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_LAST_ACTIVITY_TIME_STAMP, this.LastActivityTimeStamp);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_INBOUND_TPS, this.InboundTps);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_OUTBOUND_TPS, this.OutboundTps);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_REMAINING, this.CountOfRemaining);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_PROCESSED, this.CountOfProcessed);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_CURRENT_PROCESSED, this.CountOfCurrentProcessed);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_COUNT_OF_ENQUEUED, this.CountOfEnqueued);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_CLEAR_CHANNEL_ERRORS_BUSY, this.ClearChannelErrorsBusy.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_IS_RUNNING, this.IsRunning.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_GREEN_LIGHT, this.GreenLight.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_YELLOW_LIGHT, this.YellowLight.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_RED_LIGHT, this.RedLight.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_OFF_LIGHT, this.OffLight.ToString());
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_LIVE_STATUS, this.LiveStatus);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_SOURCE_TOOLTIP, this.SourceTooltip);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_DESTINATION_TOOLTIP, this.DestinationTooltip);
            writer.WriteAttributeString(ChannelStatusData.XML_ATTRIBUTE_FILTER_TOOLTIP, this.FilterTooltip);
        }

        #endregion Methods
    }
}
