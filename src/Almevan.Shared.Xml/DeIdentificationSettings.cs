/*
 * Holds a de-identification configuration as two lists, fields and data types, and moves it to and
 * from XML through IXmlSerializable. Reading delegates to a reader utility and appends what it
 * returns to this instance. Writing emits a version attribute and then each non-empty list. Both
 * lists are created lazily on first access, and the Contains properties test the backing fields
 * first, so checking for content never allocates an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Util;
using System.Xml.Serialization;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Xml.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationSettings : IXmlSerializable
    {
        public const string VERSION = "4.6";

        #region XML Constants

        public const string XML_ATTRIBUTE_VERSION = "Version";

        public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
        public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";

        #endregion XML Constants

        #region Member(s)
        private List<DeIdentificationField> _fields;
        private List<DeIdentificationDataType> _dataTypes;
        #endregion Member(s)

        #region Properties

        public List<DeIdentificationField> Fields
        {
            get
            {
                if (_fields == null)
                {
                    _fields = new List<DeIdentificationField>();
                }

                return _fields;
            }
        }

        public bool ContainsField
        {
            get { return _fields != null && Fields.Count > 0; }
        }

        public List<DeIdentificationDataType> DataTypes
        {
            get
            {
                if (_dataTypes == null)
                {
                    _dataTypes = new List<DeIdentificationDataType>();
                }

                return _dataTypes;
            }
        }

        public bool ContainsDataType
        {
            get { return _dataTypes != null && DataTypes.Count > 0; }
        }

        #endregion Properties

        #region Methods

        public static DeIdentificationSettings CreateDefaultDeIdentificationSettingsCDA()
        {
            return Entity.DeIdentification.DefaultSettings.DefaultDeIdentificationSettings_CDA.CreateDefaultSettings();
        }

        /// <summary>
        /// Builds a new instance whose entries come from each type's copy constructor, called with
        /// false; an instance with no entries yields an empty clone.
        /// </summary>
        public DeIdentificationSettings Clone(bool includeGeneratedField)
        {
            DeIdentificationSettings clone = new DeIdentificationSettings();
            if (ContainsField)
            {
                foreach(DeIdentificationField field in Fields)
                {
                    clone.Fields.Add(new DeIdentificationField(field, false));
                }
            }

            if (ContainsDataType)
            {
                foreach (DeIdentificationDataType dataType in DataTypes)
                {
                    clone.DataTypes.Add(new DeIdentificationDataType(dataType, false));
                }
            }

            return clone;
        }

        /// <summary>
        /// Blank or whitespace names get a position-based name, so a nameless third field (i = 2)
        /// becomes "DeId-3". Every field, named or not, also has its generator and variable ids
        /// reset.
        /// </summary>
        public void ResetNamesAndIds()
        {
            if (ContainsField)
            {
                for (int i = 0; i < Fields.Count; i++)
                {
                    if (string.IsNullOrWhiteSpace(Fields[i].Name))
                        Fields[i].Name = $"DeId-{i + 1}";

                    Fields[i].ResetGeneratorAndVariableIds();
                }
            }
        }
        #endregion Methods

        #region IXmlSerializable implementation

        /// <summary>
        /// No schema is supplied; the shape is set by ReadXml and WriteXml.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The parsed lists are appended, so entries already in this instance are kept ahead of the
        /// ones read.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            DeIdentificationSettings deIdentificationSettings = DeIdentificationSettingsReaderUtil.ReadDeIdentificationSettings(reader);
            CopyProperties(deIdentificationSettings);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The version attribute is written on every call, even when both lists are empty.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);

            // A list that is empty or was never created is not written at all.
            if (ContainsField)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DE_IDENTIFICATION_FIELD, Fields);
            }

            if (ContainsDataType)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE, DataTypes);
            }
        }
        #endregion IXmlSerializable implementation

        /// <summary>
        /// AddRange adds the same entry objects, so this instance and the parsed one share them. A
        /// null argument or empty lists leave this instance unchanged.
        /// </summary>
        private void CopyProperties(DeIdentificationSettings deIdentificationSettings)
        {
            if (deIdentificationSettings != null)
            {
                if (deIdentificationSettings.ContainsField)
                {
                    Fields.AddRange(deIdentificationSettings.Fields);
                }

                if (deIdentificationSettings.ContainsDataType)
                {
                    DataTypes.AddRange(deIdentificationSettings.DataTypes);
                }
            }
        }

    }
}
