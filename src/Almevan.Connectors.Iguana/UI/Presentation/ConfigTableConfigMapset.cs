namespace Almevan.Connectors.Iguana.UI.Presentation {
    using System.Xml.Serialization;

    /// <summary>
    /// A class to represent the map set configured for a Iguana config table
    /// </summary>
    [XmlRoot(ElementName = "config_mapset")]
    public class ConfigTableConfigMapset {

        #region properties

        /// <summary>
        /// Name of the map set
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        #endregion properties
    }
}
