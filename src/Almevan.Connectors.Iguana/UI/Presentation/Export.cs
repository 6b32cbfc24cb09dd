namespace Almevan.Connectors.Iguana.UI.Presentation {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Export object for RCE
    /// </summary>
    [XmlRoot(ElementName = "export")]
    public class Export {

        /// <summary>
        /// Gets or sets a value indicating whether the export succeeded
        /// </summary>
        [XmlAttribute(AttributeName = "success")]
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the exported messages
        /// </summary>
        [XmlElement(ElementName = "message")]
        public List<ExportMessage> Messages { get; set; }
    }
}
