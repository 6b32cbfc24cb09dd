namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana table element
    /// </summary>
    [XmlRoot(ElementName = "table")]
    public class ConfigTable : IXmlSerializable {

        #region private fields

        private List<ConfigTableColumn> _columns;

        #endregion private fields

        #region properties

        /// <summary>
        /// Name of the element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Table configured maps
        /// </summary>
        public ConfigTableConfigMapset ConfigMapset { get; set; }

        /// <summary>
        /// Columns of the table
        /// </summary>
        public List<ConfigTableColumn> Columns {
            get {
                if (_columns == null) {
                    _columns = new List<ConfigTableColumn>();
                }

                return _columns;
            }

            set {
                _columns = value;
            }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <returns>Xml schema of the object</returns>
		public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <param name="reader">Xml reader to read from</param>
		public void ReadXml(XmlReader reader) {
            //Attributes are automatically read in
            Name = reader["name"];

            //Elements need to be read manually
            //Read to the same depth as the "table" element
            if (!reader.IsEmptyElement) {

                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        case "config_mapset":
                            var configMapsetXmlSerializer = new XmlSerializer(typeof(ConfigTableConfigMapset));
                            ConfigMapset = configMapsetXmlSerializer.Deserialize(reader) as ConfigTableConfigMapset;
                            reader.MoveToContent();
                            break;
                        case "column":
                            var columnXmlSerializer = new XmlSerializer(typeof(ConfigTableColumn));

                            ConfigTableColumn column = columnXmlSerializer.Deserialize(reader) as ConfigTableColumn;

                            if (column != null) {
                                Columns.Add(column);
                            }

                            reader.MoveToContent();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For custom serialization (inverse of WriteXml)
        /// </summary>
        /// <param name="writer">Xml writer to write to</param>
		public void WriteXml(XmlWriter writer) {
            //Attributes are automatically written out
            writer.WriteAttributeString("name", Name);

            //Elements need to be manually wrote out
            XmlSerializer serializer;

            if (ConfigMapset != null) {
                serializer = new XmlSerializer(typeof(ConfigTableConfigMapset));
                serializer.Serialize(writer, ConfigMapset, XmlUtil.EmptySerializerNamespace);
            }

            serializer = new XmlSerializer(typeof(ConfigTableColumn));
            foreach (var column in Columns) {
                serializer.Serialize(writer, column, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods
    }
}
