/*
 * Maps a template element for XmlSerializer: the encoding attribute goes to Encoding and the text
 * content to value.
 */
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class InboundTemplate
    {
        /// <summary>
        /// Encoding
        /// </summary>
        [XmlAttribute(AttributeName = "encoding")]
        public string Encoding { get; set; }
        /// <summary>
        /// Value
        /// </summary>
        [XmlText()]
        public string value { get; set; }
    }

}
