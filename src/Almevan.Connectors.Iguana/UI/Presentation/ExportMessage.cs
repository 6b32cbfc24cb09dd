namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Export message of the RCE export
    /// </summary>
    [XmlRoot(ElementName = "message")]
    public class ExportMessage {

        /// <summary>
        /// Gets or sets the source name
        /// </summary>
        [XmlAttribute(AttributeName = "source_name")]
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets the time stamp
        /// </summary>
        [XmlAttribute(AttributeName = "time_stamp")]
        public string TimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the reference id
        /// </summary>
        [XmlAttribute(AttributeName = "reference_id")]
        public string ReferenceId { get; set; }

        /// <summary>
        /// Gets or sets the data type
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the data
        /// </summary>
        [XmlAttribute(AttributeName = "data")]
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the message id
        /// </summary>
        [XmlAttribute(AttributeName = "message_id")]
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or sets the deleted flag
        /// </summary>
        [XmlAttribute(AttributeName = "deleted")]
        public string Deleted { get; set; }

        /// <summary>
        /// Gets or sets the marked flag
        /// </summary>
        [XmlAttribute(AttributeName = "marked")]
        public string Marked { get; set; }

        /// <summary>
        /// Gets or sets the resubmitted flag
        /// </summary>
        [XmlAttribute(AttributeName = "resubmitted")]
        public string Resubmitted { get; set; }

        /// <summary>
        /// Gets or sets the is resubmission flag
        /// </summary>
        [XmlAttribute(AttributeName = "is_resubmission")]
        public string isResubmission { get; set; }

        /// <summary>
        /// Gets the time stamp value
        /// </summary>
        public DateTime TimeStampValue {
            get {
                if (string.IsNullOrEmpty(TimeStamp)) {
                    return DateTime.MinValue;
                }

                return FormatUtil.TryParseDateTime(TimeStamp, "yyyy-MM-dd HH:mm:ss.fff");
            }
        }
    }
}
