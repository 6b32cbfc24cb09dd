namespace Almevan.Connectors.Iguana.UI.Presentation {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// A class to represent a Iguana column of a config table
    /// </summary>
    [XmlRoot(ElementName = "column")]
    public class ConfigTableColumn {

        #region properties

        /// <summary>
        /// Name of the column
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Configurations of the column
        /// </summary>
        [XmlElement(ElementName = "config")]
        public List<ConfigTableColumnConfig> Configs { get; set; }

        #endregion properties
    }
}
