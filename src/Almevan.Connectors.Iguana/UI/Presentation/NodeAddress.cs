namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a Iguana node address
    /// </summary>
    [XmlRoot(ElementName = "node_address")]
    public class NodeAddress : IXmlSerializable {

        #region private fields

        private List<NodeAddressPair> _pairs;

        #endregion private fields

        #region properties

        /// <summary>
        /// List of pairs in this node address
        /// </summary>
        public List<NodeAddressPair> Pairs {
            get {
                if (_pairs == null) {
                    _pairs = new List<NodeAddressPair>();
                }

                return _pairs;
            }

            set {
                _pairs = value;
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
            //Elements need to be read manually
            //Read to the same depth as the "node_address" element
            if (!reader.IsEmptyElement) {

                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        case "pair":
                            var pairXmlSerializer = new XmlSerializer(typeof(NodeAddressPair));

                            NodeAddressPair nodeAddressPair = pairXmlSerializer.Deserialize(reader) as NodeAddressPair;

                            if (nodeAddressPair != null) {
                                Pairs.Add(nodeAddressPair);
                            }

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
            //Elements need to be manually wrote out
            var pairSerializer = new XmlSerializer(typeof(NodeAddressPair));
            foreach (var pair in Pairs) {
                pairSerializer.Serialize(writer, pair, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods
    }
}
