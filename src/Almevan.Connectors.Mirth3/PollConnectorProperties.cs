/*
 * Stores polling settings (type, hour, minute, frequency) plus a version attribute, and
 * round-trips them through XML. JavaScriptReceiverProperties creates it from a
 * pollConnectorProperties child and writes it back under that name. Numeric children are parsed by
 * FormatUtil.TryParseInt and written with int.ToString. The frequency element is accepted under
 * two spellings on read but always written under the spelling held in the constant.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Mirth3
{
    public class PollConnectorProperties : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_POLLING_TYPE = "pollingType";
        public const string XML_ELEMENT_POLLING_HOUR = "pollingHour";
        public const string XML_ELEMENT_POLLING_MINUTE = "pollingMinute";
        /// <summary>
        /// WriteXml emits this exact spelling. ReadXml also accepts "pollingFrequency" for the same
        /// property.
        /// </summary>
        public const string XML_ELEMENT_POLLING_FREQUENCY = "pollingFreqency";

        public string Version { get; set; }

        public string PollingType { get; set; }
        public int PollingHour { get; set; }
        public int PollingMinute { get; set; }
        public int PollingFrequency { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads only a version attribute, unlike the connector property classes, which also read
        /// class.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Read before ReadStartElement moves on; a self-closing element has no end tag to
                // consume.
                bool isEmptyElement = reader.IsEmptyElement;
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_POLLING_TYPE)
                        {
                            PollingType = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_POLLING_HOUR)
                        {
                            // Parsed by FormatUtil.TryParseInt. For example, "14" becomes 14 and
                            // WriteXml writes it back as "14".
                            PollingHour = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_POLLING_MINUTE)
                        {
                            PollingMinute = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_POLLING_FREQUENCY || reader.LocalName == "pollingFrequency")
                        {
                            PollingFrequency = FormatUtil.TryParseInt(reader.ReadElementString());
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    // Consumes this element's closing tag, leaving the caller's loop on the next
                    // sibling.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only the version attribute and four children in fixed order; the caller owns the
        /// enclosing element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_POLLING_TYPE, PollingType);
            writer.WriteElementString(XML_ELEMENT_POLLING_HOUR, PollingHour.ToString());
            writer.WriteElementString(XML_ELEMENT_POLLING_MINUTE, PollingMinute.ToString());
            writer.WriteElementString(XML_ELEMENT_POLLING_FREQUENCY, PollingFrequency.ToString());
        }
    }
}
