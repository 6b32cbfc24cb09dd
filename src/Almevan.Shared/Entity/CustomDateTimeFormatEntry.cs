/*
 * One custom date/time format string with an on/off flag, stored as two attributes. ReadXml passes
 * parsing to GeneratorReaderUtil.ReadCustomDateTimeFormatEntry and copies the result in; a null
 * result leaves the current values as they were.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared.Entity
{
    public class CustomDateTimeFormatEntry: IXmlSerializable
    {
        #region Constants
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_FORMAT = "Format";
        #endregion

        #region ctor

        public CustomDateTimeFormatEntry()
        {
        }

        public CustomDateTimeFormatEntry(CustomDateTimeFormatEntry copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }
        public string Format { get; set; }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            //Read the current setting
            var customDateTimeFormatEntry = GeneratorReaderUtil.ReadCustomDateTimeFormatEntry(reader);
            CopyProperties(customDateTimeFormatEntry);
        }

        public void WriteXml(XmlWriter writer)
        {
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FORMAT, Format);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Used by both the copy constructor and ReadXml. A null source is ignored, so copying from
        /// null keeps the defaults: Enabled false and Format null.
        /// </summary>
        private void CopyProperties(CustomDateTimeFormatEntry copy)
        {
            if(copy != null)
            {
                Enabled = copy.Enabled;
                Format = copy.Format;
            }
        }

        #endregion
    }
}
