namespace Almevan.Connectors.Iguana.UI.Presentation {
    using System.Xml.Serialization;

    /// <summary>
    /// A class to represent a Iguana column of a global table
    /// </summary>
    [XmlRoot(ElementName = "column")]
    public class GlobalTableColumn {

        #region properties

        /// <summary>
        /// Name of the column
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the column
        /// </summary>
        [XmlElement(ElementName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Data type of the column
        /// </summary>
        [XmlElement(ElementName = "type")]
        public string Type { get; set; }

        #endregion properties
    }
}
