/*
 * Converts a time value and a timezone string to and from time and timezone child elements.
 * Reading accepts the two children in either order and skips any others. The time text is turned
 * into a long through TryParseLong, and writing emits the long with ToString, so a value of 1500
 * is written as "1500".
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class TimeAndTimezone : IXmlSerializable
    {
        public const string XML_ELEMENT_TIME = "time";
        public const string XML_ELEMENT_TIMEZONE = "timezone";

        public long Time { get; set; }

        public string Timezone { get; set; }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Needed because a self-closing element has no children and no end tag for
                // ReadEndElement to consume.
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Time
                        if (reader.LocalName == XML_ELEMENT_TIME)
                        {
                            Time = reader.ReadElementString().TryParseLong();
                        }
                        // Timezone
                        else if (reader.LocalName == XML_ELEMENT_TIMEZONE)
                        {
                            Timezone = reader.ReadElementString();
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Time is always written; if no time element was read into a new instance, it holds
            // the default 0.
            writer.WriteElementString(XML_ELEMENT_TIME, Time.ToString());
            writer.WriteElementString(XML_ELEMENT_TIMEZONE, Timezone);
        }

        #endregion
    }
}
