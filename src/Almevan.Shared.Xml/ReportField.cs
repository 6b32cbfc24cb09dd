/*
 * Describes one report column as an XPath and an Enabled flag, with value equality, cloning and
 * XML attribute serialization. Clone and the copy constructor both go through CopyProperties, and
 * so does ReadXml after MessageFilterPreferenceReaderUtil parses the reader.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class ReportField : ICloneable, IXmlSerializable
    {
        #region Serialization

        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_X_PATH = "XPath";

        #endregion

        #region Constructors

        public ReportField()
        {

        }

        public ReportField(ReportField copy)
        {
            if (copy != null)
            {
                this.CopyProperties(copy);
            }
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        public string XPath { get; set; }

        #endregion

        #region Operations (fields and fact)

        public override bool Equals(object obj)
        {
            // The as cast turns null or any object that is not a ReportField into null, which the
            // typed overload rejects.
            return this.Equals(obj as ReportField);
        }

        public bool Equals(ReportField other)
        {
            if (other == null)
                return false;

            // Two fields are equal only when both Enabled and XPath match. XPath uses ordinal
            // string equality, so a difference in case makes two fields unequal.
            return !(this.Enabled != other.Enabled || this.XPath != other.XPath);
        }

        public override int GetHashCode()
        {
            // A null or empty XPath adds 0, so such fields hash by Enabled alone. Equal fields
            // always share a hash, because both parts come from the compared values.
            return this.Enabled.GetHashCode() ^ (!string.IsNullOrEmpty(this.XPath) ? this.XPath.GetHashCode() : 0);
        }

        #endregion

        #region IClonable Members

        public object Clone()
        {
            return new ReportField(this);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            ReportField fieldCandidate = MessageFilterPreferenceReaderUtil.ReadReportField(reader);

            this.CopyProperties(fieldCandidate);
        }

        public void WriteXml(XmlWriter writer)
        {
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString(ReportField.XML_ATTRIBUTE_ENABLED, this.Enabled.ToString());
            writer.WriteAttributeString(ReportField.XML_ATTRIBUTE_X_PATH, this.XPath);
        }

        #endregion

        #region Util

        /// <summary>
        /// A null source leaves both properties as they were.
        /// </summary>
        private void CopyProperties(ReportField reportField)
        {
            if (reportField != null)
            {
                this.Enabled = reportField.Enabled;
                this.XPath = reportField.XPath;
            }
        }

        #endregion
    }
}
