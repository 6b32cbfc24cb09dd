using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

// ReSharper disable VirtualMemberNeverOverridden.Global - For a base class exposed in an internal API, we don't need to worry about overriding.
// ReSharper disable PropertyCanBeMadeInitOnly.Global - For a simple class, we don't need to worry about this.

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    /// <summary>
    /// Models a validation table which will be added to the SSD and referred to by components in the componet table.
    /// </summary>
    public class ValidationTable : IXmlSerializable
    {
        #region XML Attributes
        private const string XML_ATTRIBUTE_NAME = "Name";

        private const string XML_ATTRIBUTE_NOTES = "Notes";
        #endregion

        #region XML Elements
        private const string XML_ELEMENT_VTENTRY = "VTEntry";
        #endregion

        #region Public Properties
        public string Name { get; set; }

        public string Notes { get; set; }

        public List<VTEntry> VTEntries { get; set; } = new List<VTEntry>();

        #endregion

        #region IXmlSerializable methods
        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            Name = reader[XML_ATTRIBUTE_NAME];
            Notes = reader[XML_ATTRIBUTE_NOTES];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_VTENTRY)
                {
                    VTEntry entry = new VTEntry();
                    entry.ReadXml(reader);
                    VTEntries.Add(entry);
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_NOTES, Notes);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VTENTRY, VTEntries);
        }
        #endregion
    }
}
