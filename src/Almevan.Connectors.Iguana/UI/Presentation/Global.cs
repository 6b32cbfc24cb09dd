namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Connectors.Iguana.UI.Presentation.Util;
    using Almevan.Connectors.HL7;
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Web;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana global element
    /// </summary>
    [XmlRoot(ElementName = "global")]
    public class Global : IXmlSerializable {

        #region private fields

        private List<GlobalTable> _tables;

        private List<GlobalMessage> _messages;

        #endregion private fields

        #region properties

        /// <summary>
        /// Name of this element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// List of tables that reside under this global element
        /// </summary>
        public List<GlobalTable> Tables {
            get {
                if (_tables == null) {
                    _tables = new List<GlobalTable>();
                }
                return _tables;
            }
            set {
                _tables = value;
            }
        }

        /// <summary>
        /// List of messages that reside under this global element
        /// </summary>
        public List<GlobalMessage> Messages {
            get {
                if (_messages == null) {
                    _messages = new List<GlobalMessage>();
                }
                return _messages;
            }
            set {
                _messages = value;
            }
        }

        #endregion properties

        #region public static methods

        /// <summary>
        /// Returns a global element from the specific definition
        /// </summary>
        /// <param name="specificationDefinition">specification definition to derive the global element from</param>
        /// <param name="simpleSpecificationFilter">Filters to apply to the global element</param>
        /// <returns>An Iguana global element</returns>
        public static Global GetFromSpecificationDefinition(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter) {
            var retVal = new Global();
            retVal.Name = "global";

            if (specificationDefinition != null && specificationDefinition.Messages != null) {
                foreach (KeyValuePair<string, BaseMessageDefinition> keyValuePair in specificationDefinition.Messages) {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(keyValuePair.Key)) {
                        retVal.Messages.Add(GlobalMessage.GetFromMessageDefinition(keyValuePair.Value));
                    }
                }
            }

            retVal.Messages.Add(GlobalMessage.GetCatchAll());

            return retVal;
        }

        #endregion public static methods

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
            //Read to the same depth as the "global" element
            if (!reader.IsEmptyElement) {

                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        case "table":
                            var tableXmlSerializer = new XmlSerializer(typeof(GlobalTable));

                            GlobalTable table = tableXmlSerializer.Deserialize(reader) as GlobalTable;

                            if (table != null) {
                                Tables.Add(table);
                            }

                            reader.Read();
                            break;
                        case "message":
                            var messageXmlSerializer = new XmlSerializer(typeof(GlobalMessage));

                            GlobalMessage message = messageXmlSerializer.Deserialize(reader) as GlobalMessage;

                            if (message != null) {
                                Messages.Add(message);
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
            var tableSerializer = new XmlSerializer(typeof(GlobalTable));
            foreach (var table in Tables) {
                tableSerializer.Serialize(writer, table, XmlUtil.EmptySerializerNamespace);
            }

            var messageSerializer = new XmlSerializer(typeof(GlobalMessage));
            foreach (var message in Messages) {
                messageSerializer.Serialize(writer, message, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods
    }
}
