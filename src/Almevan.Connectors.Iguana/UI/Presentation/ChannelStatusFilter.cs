namespace Almevan.Connectors.Iguana.UI.Presentation
{
    using System;using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;

    /// <summary>
    /// The channel status filter.
    /// </summary>
    public class ChannelStatusFilter
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether has error.
        /// </summary>
        [XmlElement(ElementName = "HasError")]
        public bool HasError { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether has warning.
        /// </summary>
        [XmlElement(ElementName = "HasWarning")]
        public bool HasWarning { get; set; }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        [XmlElement(ElementName = "Summary")]
        public string Summary { get; set; }

        #endregion Properties
    }
}
