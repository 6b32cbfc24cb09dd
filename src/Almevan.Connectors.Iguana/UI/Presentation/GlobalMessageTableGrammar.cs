namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
	/// A class to represent a Iguana table grammar element
	/// </summary>
	[XmlRoot(ElementName = "table_grammar")]
    public class GlobalMessageTableGrammar : IXmlSerializable {

        #region private fields

        private List<GlobalMessageTableGrammar> _tableGrammars;

        #endregion private fields

        #region properties

        /// <summary>
        /// Name of this element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of this element (Field, group)
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Table referenced by this grammar
        /// </summary>
        public string TableRef { get; set; }

        /// <summary>
        /// Table grammars for a given table grammar
        /// </summary>
        public List<GlobalMessageTableGrammar> TableGrammars {
            get {
                if (_tableGrammars == null) {
                    _tableGrammars = new List<GlobalMessageTableGrammar>();
                }

                return _tableGrammars;
            }

            set {
                _tableGrammars = value;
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
            //Read to the same depth as the "table_grammar" element
            if (!reader.IsEmptyElement) {

                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        case "type":
                            Type = reader.ReadElementString();
                            break;
                        case "table_ref":
                            TableRef = reader.ReadElementString();
                            break;
                        case "table_grammar":
                            var tableGrammarXmlSerializer = new XmlSerializer(typeof(GlobalMessageTableGrammar));

                            GlobalMessageTableGrammar tableGrammar = tableGrammarXmlSerializer.Deserialize(reader) as GlobalMessageTableGrammar;

                            if (tableGrammar != null) {
                                TableGrammars.Add(tableGrammar);
                            }

                            break;
                        default:
                            reader.Skip();
                            break;
                    }
                }
            }

            reader.Read();
        }

        /// <summary>
        /// For custom serialization (inverse of WriteXml)
        /// </summary>
        /// <param name="writer">Xml writer to write to</param>
		public void WriteXml(XmlWriter writer) {
            //Attributes are automatically written out
            writer.WriteAttributeString("name", Name);


            //Elements need to be manually wrote out
            writer.WriteElementString("type", Type);
            if (!string.IsNullOrEmpty(TableRef)) {
                writer.WriteElementString("table_ref", TableRef);
            }

            var tableGrammarSerializer = new XmlSerializer(typeof(GlobalMessageTableGrammar));
            foreach (var tableGrammar in TableGrammars) {
                tableGrammarSerializer.Serialize(writer, tableGrammar, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods
    }
}
