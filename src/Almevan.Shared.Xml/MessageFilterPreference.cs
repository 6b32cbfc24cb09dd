/*
 * Stores a set of data filters and report fields and reads and writes them as XML through
 * IXmlSerializable. Both lists are created lazily by their getters. Writing emits a Version
 * attribute, then the DataFilter entries, then the ReportField entries. Reading hands parsing to
 * MessageFilterPreferenceReaderUtil and then copies the parsed lists into this instance.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class MessageFilterPreference : IXmlSerializable
    {
        #region Serialization

        /// <summary>
        /// Written as the Version attribute on every serialized preference.
        /// </summary>
        public const string VERSION = "3.2";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_DATA_FILTER = "DataFilter";
        public const string XML_ELEMENT_REPORT_FIELD = "ReportField";

        #endregion
    
        private List<DataFilter> _dataFilters;
        private List<ReportField> _reportFields;

        public List<DataFilter> DataFilters
        {
            get
            {
                if(_dataFilters == null)
                {
                    _dataFilters = new List<DataFilter>();
                }
                return _dataFilters;
            }
            set => _dataFilters = value;
        }

        public bool ContainsDataFilter => _dataFilters != null && DataFilters.Count > 0;

        public List<ReportField> ReportFields
        {
            get
            {
                if (_reportFields == null)
                {
                    _reportFields = new List<ReportField>();
                }
                return _reportFields;
            }
            set => _reportFields = value;
        }

        public bool ContainsReportField => _reportFields != null && _reportFields.Count > 0;

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            MessageFilterPreference messageFilterPreferenceCandidate = MessageFilterPreferenceReaderUtil.ReadMessageFilterPreference(reader);

            // The parsed lists are appended with AddRange rather than assigned, so any filters or
            // report fields present before ReadXml stay in front of the ones read.
            this.CopyProperties(messageFilterPreferenceCandidate);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attribute has to come before the child elements, because XmlWriter cannot add
            // attributes to an element once its content has been written.
            writer.WriteAttributeString(MessageFilterPreference.XML_ATTRIBUTE_VERSION, VERSION);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DATA_FILTER, this.DataFilters);
            XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_REPORT_FIELD, this.ReportFields);
        }
    
        #endregion

        #region Util

        /// <summary>
        /// Copies all properties of the messageFilterPreference in arguments in this instance.
        /// </summary>
        /// <param name="messageFilterPreference"></param>
        private void CopyProperties(MessageFilterPreference messageFilterPreference)
        {
            // A null argument leaves this instance unchanged. Empty source lists are skipped, so
            // no list is created here for them.
            if (messageFilterPreference != null)
            {
                if (messageFilterPreference.ContainsDataFilter)
                {
                    this.DataFilters.AddRange(messageFilterPreference.DataFilters);
                }

                if (messageFilterPreference.ContainsReportField)
                {
                    this.ReportFields.AddRange(messageFilterPreference.ReportFields);
                }
            }
        }

        #endregion
    }
}
