namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Shared.Util;
    using System.Xml.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// A class to represent a node address pair
    /// </summary>
    [XmlRoot(ElementName = "pair")]
    public class NodeAddressPair {

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeAddressPair"/> class.
        /// </summary>
        public NodeAddressPair() {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeAddressPair"/> class.
        /// </summary>
        /// <param name="nodeIndex">Node index for pair</param>
        /// <param name="repeatIndex">Repeat index for pair</param>
        public NodeAddressPair(int nodeIndex, int repeatIndex) {
            NodeIndex = nodeIndex;
            RepeatIndex = repeatIndex;
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Node index for this pair
        /// </summary>
        [XmlElement(ElementName = "node_index")]
        public int NodeIndex { get; set; }

        /// <summary>
        /// Repeat index for this pair
        /// </summary>
        [XmlElement(ElementName = "repeat_index")]
        public int RepeatIndex { get; set; }

        #endregion properties
    }
}
