/*
 * Writes a fixed header block as a sequence of child elements: Target, Source, an empty SpecName,
 * a Version element carrying Major and Minor attributes, an empty Comments, and TimeStamp. It is
 * write-only, since ReadXml throws NotSupportedException, so it can be serialized but not
 * deserialized. Target and Source default to fixed strings, and TimeStamp defaults to the local
 * time when the instance is created.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// ReSharper disable VirtualMemberNeverOverridden.Global - For a base class exposed in an internal API, we don't need to worry about overriding.
// ReSharper disable PropertyCanBeMadeInitOnly.Global - For a simple class, we don't need to worry about this.

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    public class Header : IXmlSerializable
    {
        #region XML Attributes
        private const string XML_ATTRIBUTE_MAJOR = "Major";

        private const string XML_ATTRIBUTE_MINOR = "Minor";
        #endregion

        #region XML Elements
        private const string XML_ELEMENT_TARGET = "Target";

        private const string XML_ELEMENT_SOURCE = "Source";

        private const string XML_ELEMENT_SPEC_NAME = "SpecName";

        private const string XML_ELEMENT_VERSION = "Version";

        private const string XML_ELEMENT_COMMENTS = "Comments";

        private const string XML_ELEMENT_TIME_STAMP = "TimeStamp";
        #endregion

        #region Public Properties
        public string Target { get; set; } = "Symphonia XML";

        public string Source { get; set; } = "Almevan";

        /// <summary>
        /// Evaluated once per instance at construction, not at write time. The format gives
        /// zero-padded hours, minutes, seconds, day and month, then a four-digit year, with no
        /// separators.
        /// </summary>
        public string TimeStamp { get; set; } = DateTime.Now.ToString("HHmmssddMMyyyy");

        public string Major { get; set; }

        public string Minor { get; set; }
        #endregion

        #region IXmlSerializable methods
        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        { throw new NotSupportedException(); }

        /// <summary>
        /// Writes only child elements, because the enclosing element is written by the serializer
        /// that calls this method. The order of the calls here is the order of the elements in the
        /// output.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XML_ELEMENT_TARGET);
            writer.WriteString(Target);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_SOURCE);
            writer.WriteString(Source);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_SPEC_NAME);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_MAJOR, Major);
            writer.WriteAttributeString(XML_ATTRIBUTE_MINOR, Minor);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_COMMENTS);
            writer.WriteEndElement();

            writer.WriteStartElement(XML_ELEMENT_TIME_STAMP);
            writer.WriteString(TimeStamp);
            writer.WriteEndElement();
        }
        #endregion
    }
}
