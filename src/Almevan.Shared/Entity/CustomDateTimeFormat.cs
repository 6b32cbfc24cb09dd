/*
 * Holds a list of custom date/time format entries and a flag saying whether only those entries are
 * used, and round-trips both through XML. ReadXml passes parsing to
 * GeneratorReaderUtil.ReadCustomDateTimeFormat and copies the parsed instance into this one.
 * WriteXml emits the flag as an attribute followed by one child element per entry. The copy
 * constructor and ReadXml both go through CopyProperties, which gives this instance its own copies
 * of the entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Entity
{
    public class CustomDateTimeFormat:IXmlSerializable
    {
        #region Constants
        public const string XML_ATTRIBUTE_ONLY_USE_CUSTOM_ENTRIES = "OnlyUseCustomEntries";
        public const string XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT_ENTRY = "CustomDateTimeFormatEntry";
        #endregion

        #region ctor

        public CustomDateTimeFormat()
        {
        }

        public CustomDateTimeFormat(CustomDateTimeFormat copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Public field rather than a property; it starts empty on every instance, and
        /// CopyProperties appends to it instead of replacing it.
        /// </summary>
        public List<CustomDateTimeFormatEntry> Entries = new List<CustomDateTimeFormatEntry>();

        public bool OnlyUseCustomEntries { get; set; }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            //Read the current custom datetime format
            var customDateTimeFormat = GeneratorReaderUtil.ReadCustomDateTimeFormat(reader);
            CopyProperties(customDateTimeFormat);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ONLY_USE_CUSTOM_ENTRIES, OnlyUseCustomEntries.ToString());
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT_ENTRY, Entries);
        }

        #endregion

        #region Private Methods

        private void CopyProperties(CustomDateTimeFormat copy)
        {
            if(copy != null)
            {
                OnlyUseCustomEntries = copy.OnlyUseCustomEntries;
                // Each entry is cloned through its copy constructor, so the source and this
                // instance share no entry objects.
                Entries.AddRange(copy.Entries.Select(x => new CustomDateTimeFormatEntry(x)));
            }
        }

        #endregion
    }
}
