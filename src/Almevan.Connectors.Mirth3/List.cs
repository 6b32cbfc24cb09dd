/*
 * Root type for XmlSerializer: each repeated connector child of a list element becomes one entry
 * in Connectors.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    [XmlRoot(ElementName = "list")]
    public class List
    {
        /// <summary>
        /// Connector
        /// </summary>
        [XmlElement("connector")]
        public List<Connector> Connectors { get; set; }
    }

}
