/*
 * Holds an ordered list of identification fields plus a ConsiderIdAsNumeric flag for HL7 message
 * comparison, and carries both to and from XML. The copy constructor and ReadXml share
 * CopyProperties, which clones each field. ReadXml takes its data from an instance parsed by
 * MessageComparisonConfigurationReaderUtil. WriteXml emits the Version and ConsiderIdAsNumeric
 * attributes, then one Field element per identification field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class HL7MessageComparisonIdentification : IXmlSerializable
    {
        #region Attribute

        #region Public Property

        public bool ConsiderIdAsNumeric { get; set; }
        public List<HL7MessageComparisonIdentificationField> Fields
        {
            get
            {
                // Created lazily, so Fields never returns null.
                if (_fields == null)
                {
                    _fields = new List<HL7MessageComparisonIdentificationField>();
                }
                return _fields;
            }
            set { _fields = value; }
        }

        #endregion

        #region Non Public Property

        private const string VERSION = "3.7";
        private const string XML_ATTRIBUTE_VERSION = "Version";
        private const string XML_ATTRIBUTE_CONSIDER_ID_AS_NUMERIC = "ConsiderIdAsNumeric";

        private const string XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD = "Field";
        #endregion

        #region Private Field
        private List<HL7MessageComparisonIdentificationField> _fields;
        #endregion

        #endregion Attribute

        #region Constructor

        public HL7MessageComparisonIdentification()
        {
        }

        public HL7MessageComparisonIdentification(HL7MessageComparisonIdentification copy)
        {
            CopyProperties(copy);
        }

        #endregion Constructor

        public bool ContainsField
        {
            // Reads _fields first so the query does not create the list.
            get { return _fields != null && Fields.Count > 0; }
        }

        #region Public Method

        /// <summary>
        /// Only the field lists are compared, in order, using each field's Equals.
        /// ConsiderIdAsNumeric is ignored, so two instances that differ only in that flag are still
        /// similar.
        /// </summary>
        public bool IsSimilarWith(HL7MessageComparisonIdentification other)
        {
            if(!ContainsField && !other.ContainsField) return true;

            return Fields.SequenceEqual(other.Fields);
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// Unlike the filter class, this reads copy.Fields without checking ContainsField, which
        /// creates an empty list on the source if it had none. Cloned fields are appended to this
        /// instance's existing ones, and a null copy changes nothing.
        /// </summary>
        private void CopyProperties(HL7MessageComparisonIdentification copy)
        {
            if (copy != null)
            {
                ConsiderIdAsNumeric = copy.ConsiderIdAsNumeric;

                foreach (HL7MessageComparisonIdentificationField field in copy.Fields)
                {
                    Fields.Add(new HL7MessageComparisonIdentificationField(field));
                }
            }
        }

        #endregion

        #region Implementation of IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The shared reader does the parsing, and the parsed fields are cloned into this
            // instance.
            var copy = MessageComparisonConfigurationReaderUtil.ReadMessageComparisonIdentification(reader);
            CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            // bool.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_CONSIDER_ID_AS_NUMERIC, ConsiderIdAsNumeric.ToString());

            // With no fields, only the two attributes are written.
            if (ContainsField)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_MESSAGE_COMPARISON_IDENTIFICATION_FIELD,Fields);
            }
        }


        #endregion
    }
}
