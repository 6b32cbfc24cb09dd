/*
 * Holds one release entry for an application: its code, version, download and release-note URLs,
 * release date and an enabled flag, plus an optional ConnectorVersion. WriteXml emits the scalar
 * values as attributes on the element the caller opened and writes the connector as a child
 * element. ReadXml reads those attributes back, then walks the children, handing a
 * ConnectorVersion element to that type's own ReadXml and skipping any other. Dates are written in
 * DateUtil.StandardFormat and read back through the matching DateUtil parser.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class CheckForUpdateEntry : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_APPLICATION_CODE = "ApplicationCode";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_URL = "Url";
        public const string XML_ATTRIBUTE_RELEASE_NOTE_URL = "ReleaseNoteUrl";
        public const string XML_ATTRIBUTE_RELEASE_DATE = "ReleaseDate";
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";

        public const string XML_ELEMENT_CONNECTOR_VERSION = "ConnectorVersion";

        public CheckForUpdateEntry() { }
        /// <summary>
        /// Sets Enabled to true, while the parameterless constructor leaves it false until ReadXml
        /// sets it from the attribute.
        /// </summary>
        public CheckForUpdateEntry(string applicationCode, string version, string url, string releaseNoteUrl, DateTime releaseDate)
        {
            Enabled = true;
            this.ApplicationCode = applicationCode;
            this.Version = version;
            this.Url = url;
            this.ReleaseNoteUrl = releaseNoteUrl;
            this.ReleaseDate = releaseDate;
        }
        public CheckForUpdateEntry(string applicationCode, string version, string url, string releaseNoteUrl, DateTime releaseDate, ConnectorVersion connectorVersion) : this(applicationCode, version, url, releaseNoteUrl, releaseDate)
        {
            this.ConnectorVersion = connectorVersion;
        }

        public string ApplicationCode { get; set; }
        public string Version { get; set; }
        public string Url { get; set; }
        public string ReleaseNoteUrl { get; set; }
        public DateTime ReleaseDate { get; set; }
        public bool Enabled { get; set; }
        public ConnectorVersion ConnectorVersion { get; set; }

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader off the start tag; an empty
                // element has no end tag, so ReadEndElement must not run for it.
                bool isEmptyElement = reader.IsEmptyElement;

                // A missing attribute reads as null.
                ApplicationCode = reader[XML_ATTRIBUTE_APPLICATION_CODE];
                Version = reader[XML_ATTRIBUTE_VERSION];
                Url = reader[XML_ATTRIBUTE_URL];
                ReleaseNoteUrl = reader[XML_ATTRIBUTE_RELEASE_NOTE_URL];
                ReleaseDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_RELEASE_DATE]);
                Enabled = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_ENABLED]);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CONNECTOR_VERSION)
                        {
                            // The nested ReadXml consumes the whole child element and leaves the
                            // reader on the next sibling or on the parent's end tag, so the loop
                            // can continue; a second ConnectorVersion child replaces the first.
                            ConnectorVersion = new ConnectorVersion();
                            ConnectorVersion.ReadXml(reader);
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
        /// <summary>
        /// Writes attributes only, so the caller must already have written the start tag and must
        /// close the element afterwards.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_APPLICATION_CODE, ApplicationCode);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_URL, Url);
            writer.WriteAttributeString(XML_ATTRIBUTE_RELEASE_NOTE_URL, ReleaseNoteUrl);
            writer.WriteAttributeString(XML_ATTRIBUTE_RELEASE_DATE, ReleaseDate.ToString(DateUtil.StandardFormat));
            // Boolean.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());

            if (ConnectorVersion != null)
            {
                // Uses the same element name that ReadXml looks for, and writes no child when
                // ConnectorVersion is null.
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CONNECTOR_VERSION, ConnectorVersion);
            }
        }
    }
}
