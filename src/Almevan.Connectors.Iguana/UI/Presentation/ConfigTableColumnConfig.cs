namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Connectors.Iguana.UI.Presentation.Util;
    using Almevan.Shared.Util;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana config for a given column
    /// </summary>
    [XmlRoot(ElementName = "config")]
    public class ConfigTableColumnConfig : IXmlSerializable {

        #region properties

        /// <summary>
        /// Name of this config
        /// </summary>
        public string Name { get; set; }

		/// <summary>
		/// True if this table column is a key column
		/// </summary>
		public bool IsKey { get; set; }

        /// <summary>
        /// Inbound equation for this table column
        /// </summary>
        public string InEquation { get; set; }

        /// <summary>
        /// Outbound equation for this table column
        /// </summary>
        public string OutEquation { get; set; }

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
            if (!reader.IsEmptyElement) {
                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        case "name":
                            Name = reader.ReadElementString();
                            reader.MoveToContent();
                            break;
						case "is_key":
							IsKey = FormatUtil.TryParseBool(reader.ReadElementString());
							reader.MoveToContent();
							break;
						case "in_equation":
                            InEquation = reader.ReadElementString();
                            reader.MoveToContent();
                            break;
                        case "out_equation":
                            OutEquation = reader.ReadElementString();
                            reader.MoveToContent();
                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }

                if (reader.NodeType == XmlNodeType.EndElement) {
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// For custom serialization (inverse of WriteXml)
        /// </summary>
        /// <param name="writer">Xml writer to write to</param>
		public void WriteXml(XmlWriter writer) {
			writer.WriteElementString("name", Name);
			writer.WriteElementString("is_key", WriterUtil.GetString(IsKey));
			writer.WriteStartElement("in_equation");
            writer.WriteCData(InEquation);
            writer.WriteEndElement();

            writer.WriteStartElement("out_equation");
            writer.WriteCData(OutEquation);
            writer.WriteEndElement();
        }

        #endregion public methods
    }
}
