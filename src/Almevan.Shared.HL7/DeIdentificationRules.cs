/*
 * Holds a set of de-identification rules, made of per-field rules and per-data-type rules, and
 * reads and writes them as XML. Fields and DataTypes are created on first access, while
 * ContainsField and ContainsDataType check the backing fields so that testing for content never
 * allocates. CreateDefaultDeIdentificationRules picks a default set by HL7 version string. Clone
 * copies the rules and can leave out generated fields. AddGeneratedField turns enabled data-type
 * rules into field rules for a given specification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public partial class DeIdentificationRules : System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every WriteXml call.
        /// </summary>
        public const string VERSION = "3.5";

        public const string XML_ATTRIBUTE_VERSION = "Version";

        public const string XML_ELEMENT_DE_IDENTIFICATION_FIELD = "DeIdentificationField";
        public const string XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE = "DeIdentificationDataType";

        private List<DeIdentificationField> _fields = null;
        public List<DeIdentificationField> Fields
        {
            get
            {
                // A fresh instance, or one whose list was set to null, gets a new empty list here
                // on the next read.
                if (_fields == null)
                    _fields = new List<DeIdentificationField>();
                return _fields;
            }
            set
            {
                _fields = value;
            }
        }

        public bool ContainsField
        {
            get
            {
                // Reads _fields first so that asking for the count never creates an empty list
                // through the getter.
                return _fields != null && Fields.Count > 0;
            }
        }

        private List<DeIdentificationDataType> _dataTypes = null;

        public List<DeIdentificationDataType> DataTypes
        {
            get
            {
                if (_dataTypes == null)
                    _dataTypes = new List<DeIdentificationDataType>();
                return _dataTypes;
            }
            set
            {
                _dataTypes = value;
            }
        }

        public bool ContainsDataType
        {
            get
            {
                return _dataTypes != null && DataTypes.Count > 0;
            }
        }


        public static DeIdentificationRules CreateDefaultDeIdentificationRules(string hL7Version)
        {
            DeIdentificationRules retValue = null;

            // Several versions share one builder: both "2.7" and "2.7.1" use the V27 set, and
            // "2.8.2" uses V28. Any unlisted string, such as "2.9" or null, falls to the default
            // branch and gets the V26 set.
            switch (hL7Version)
            {
                case "2.1":
                    retValue = CreateDefaultDeIdentificationRulesV21();
                    break;
                case "2.2":
                    retValue = CreateDefaultDeIdentificationRulesV22();
                    break;
                case "2.3":
                    retValue = CreateDefaultDeIdentificationRulesV23();
                    break;
                case "2.3.1":
                    retValue = CreateDefaultDeIdentificationRulesV231();
                    break;
                case "2.4":
                    retValue = CreateDefaultDeIdentificationRulesV24();
                    break;
                case "2.5":
                    retValue = CreateDefaultDeIdentificationRulesV25();
                    break;
                case "2.5.1":
                    retValue = CreateDefaultDeIdentificationRulesV251();
                    break;
                case "2.6":
                    retValue = CreateDefaultDeIdentificationRulesV26();
                    break;
                case "2.7":
                case "2.7.1":
                    retValue = CreateDefaultDeIdentificationRulesV27();
                    break;
                case "2.8":
                case "2.8.1":
                case "2.8.2":
                    retValue = CreateDefaultDeIdentificationRulesV28();
                    break;
                default:
                    retValue = CreateDefaultDeIdentificationRulesV26();
                    break;
            }

            return retValue;
        }


        public DeIdentificationRules Clone(bool includeGeneratedField)
        {
            DeIdentificationRules clone = new DeIdentificationRules();

            if (this.ContainsField)
            {
                foreach (DeIdentificationField deIdentificationField in this.Fields)
                {
                    // Generated fields are copied only when includeGeneratedField is true, so
                    // Clone(false) followed by AddGeneratedField can rebuild them without keeping
                    // the old copies.
                    if (deIdentificationField.IsGenerated == false || includeGeneratedField)
                        clone.Fields.Add(new DeIdentificationField(deIdentificationField, true, false));
                }
            }

            if (this.ContainsDataType)
            {
                foreach (DeIdentificationDataType deIdentificationDataType in this.DataTypes)
                {
                    // Data-type rules are copied whether or not they are enabled.
                    clone.DataTypes.Add(new DeIdentificationDataType(deIdentificationDataType, true, false));
                }
            }

            return clone;
        }

        public void AddGeneratedField(SpecificationDefinition specificationDefinition)
        {
            // Does nothing when no specification is given or there are no data-type rules.
            if (specificationDefinition != null && this.ContainsDataType)
            {
                // Only data types whose Enabled flag is true are expanded into field rules.
                List<DeIdentificationField> deIdenticationOptionsFields = DeIdentificationDataType.GetDeIdenticationFields(specificationDefinition, this.DataTypes.Where(x => x.Enabled == true).ToList());

                // In both branches the generated fields come before any existing fields: they are
                // inserted at index 0 when fields already exist.
                if (this.ContainsField == false)
                    this.Fields.AddRange(deIdenticationOptionsFields);
                else
                    this.Fields.InsertRange(0, deIdenticationOptionsFields);
            }
        }

        #region IXmlSerializable

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is provided.
            return null;
        }

        #region READER

        public void ReadXml(XmlReader reader)
        {
            DeIdentificationRules rules = DeIdentificationRulesReaderUtil.ReadDeIdentificationRules(reader);

            // If the reader utility returns null, this instance keeps its current lists. Otherwise
            // both lists are replaced by the parsed instance's lists, not merged.
            if (rules != null)
            {
                this.Fields = rules.Fields;
                this.DataTypes = rules.DataTypes;
            }
        }

        #endregion

        #region WRITER

        public void WriteXml(XmlWriter writer)
        {
            // The attribute goes first because XmlWriter accepts attributes only before any child
            // content of the current element.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, DeIdentificationRules.VERSION);

            // An empty or never-created list writes no elements at all.
            if (this.ContainsField)
            {
                XmlUtil.WriteXmlSerializableEnumerable<DeIdentificationField>(writer, XML_ELEMENT_DE_IDENTIFICATION_FIELD, this.Fields);
            }

            if (this.ContainsDataType)
            {
                XmlUtil.WriteXmlSerializableEnumerable<DeIdentificationDataType>(writer, XML_ELEMENT_DE_IDENTIFICATION_DATA_TYPE, this.DataTypes);
            }
        }

        #endregion

        #endregion
    }
}
