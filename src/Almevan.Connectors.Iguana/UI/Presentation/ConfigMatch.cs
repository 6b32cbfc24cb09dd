/*
 * Holds one XML match element for XmlSerializer, with its msg attribute carried as the Msg string.
 */
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Shared.Util;
using System;
using System.Xml.Serialization;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    [XmlRoot(ElementName = "match")]
    public class ConfigMatch
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while reading
        /// XML.
        /// </summary>
        public ConfigMatch() { }

        public ConfigMatch(String msg)
        {
            this.Msg = msg;
        }

        [XmlAttribute(AttributeName = "msg")]
        public String Msg { get; set; }
    }
}
