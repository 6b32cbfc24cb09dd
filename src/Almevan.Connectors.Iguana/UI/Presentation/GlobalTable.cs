namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana table element
    /// </summary>
    [XmlRoot(ElementName = "table")]
    public class GlobalTable : IXmlSerializable {

        #region private fields

        private List<GlobalTableColumn> _columns;

        #endregion private fields

        #region properties

        /// <summary>
        /// Name of this element
        /// </summary>
        public string Name { get; set; }

		/// <summary>
		/// Description of this element
		/// </summary>
		public string Description { get; set; }

        /// <summary>
        /// Action of this element
        /// </summary>
        public int Action { get; set; }

        /// <summary>
        /// Column elements beneath this element
        /// </summary>
        public List<GlobalTableColumn> Columns {
            get {
                if (_columns == null) {
                    _columns = new List<GlobalTableColumn>();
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
                        case "description":
                            Description = reader.ReadElementString();
                            break;
                        case "action":
                            Action = FormatUtil.TryParseInt(reader.ReadElementString());
                            break;
                        case "column":
                            var columnXmlSerializer = new XmlSerializer(typeof(GlobalTableColumn));

                            GlobalTableColumn column = columnXmlSerializer.Deserialize(reader) as GlobalTableColumn;

                            if (column != null) {
                                Columns.Add(column);
                            }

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
            writer.WriteElementString("description", Description);
            writer.WriteElementString("action", Action.ToString());

            var columnSerializer = new XmlSerializer(typeof(GlobalTableColumn));
            foreach (var column in Columns) {
                columnSerializer.Serialize(writer, column, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods
    }
}
