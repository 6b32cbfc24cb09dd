/*
 * Holds one de-identification rule: an XPath, the generator that produces its replacement values,
 * and the Enabled, Name and IsId settings. It writes itself to XML as attributes plus a nested
 * Generator element. Reading hands the parsing to DeIdentificationSettingsReaderUtil and then
 * copies the parsed field into this instance without new ids. Every constructor ends by calling
 * ResetGeneratorAndVariableIds, either directly or through CopyProperties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Shared.Entity.DeIdentification;
using System.Xml.XPath;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationField : DeIdentificationFieldBase, IXmlSerializable
    {
        #region XML Constants

        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_XPATH = "XPath";
        public const string XML_ATTRIBUTE_IS_ID = "IsId";

        public const string XML_ELEMENT_GENERATOR = "Generator";
        
        #endregion XML Constants
        
        #region Constructors

        /// <summary>
        /// XPath is still null at this point, so GenerateName falls back to a new Guid and the name
        /// becomes "GENERATED_" followed by that Guid.
        /// </summary>
        public DeIdentificationField()
        {
            Enabled = true;
            Generator = Almevan.Shared.Generator.CreateNew();
            GenerateName();
            ResetGeneratorAndVariableIds();
        }

        /// <summary>
        /// When copy is null, CopyProperties changes nothing, so Enabled stays false and Name stays
        /// null, and only a fresh Generator is created.
        /// </summary>
        public DeIdentificationField(DeIdentificationField copy, bool generateNewId)
        {
            CopyProperties(copy, generateNewId);
            if (Generator == null)
            {
                Generator = new Generator();
                ResetGeneratorAndVariableIds();
            }
        }

        public DeIdentificationField(string xPath, string format, List<GeneratorPreprocessor> preprocessors, List<Variable> variables)
        {
            Enabled = true;
            XPath = xPath;
            Generator = new Generator()
                        {
                            Format = format,
                            Preprocessors = preprocessors,
                            Variables = variables
                        };
            // GenerateName runs after XPath is assigned so the name reflects it: for example,
            // xPath "/a/b" gives the name "GENERATED_/a/b".
            GenerateName();
            ResetGeneratorAndVariableIds();
        }
        #endregion Constructors

        #region Properties
        public string XPath { get; set; }
        
        #endregion Properties

        #region Methods

        private void GenerateName()
        {
            Name = String.Format("GENERATED_{0}", !String.IsNullOrEmpty(XPath) ? XPath : Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Create a copy from given de-identification field
        /// </summary>
        /// <param name="deIdField">Field to copy</param>
        /// <param name="generateNewId">if true, will generate new id (for example, when we copy an item)</param>
        private void CopyProperties(DeIdentificationField deIdField, bool generateNewId)
        {
            if (deIdField != null)
            {
                Enabled = deIdField.Enabled;
                // With generateNewId, "_" and a new Guid are appended, so a copy of "Field"
                // becomes "Field_<guid>" and cannot clash with its source; otherwise the name is
                // kept unchanged.
                Name = String.Concat(deIdField.Name, generateNewId ? String.Format("_{0}", Guid.NewGuid()) : "");
                XPath = deIdField.XPath;
                IsId = deIdField.IsId;
                // Builds a new Generator from the source's generator instead of sharing the
                // source's instance.
                Generator = new Generator(deIdField.Generator, generateNewId);
                ResetGeneratorAndVariableIds();
            }
        }

        #endregion Methods

        #region IXmlSerializable implementation
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// If the reader is not positioned on an element after MoveToContent, the field is left as
        /// it was.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                DeIdentificationField deIdField = DeIdentificationSettingsReaderUtil.ReadDeIdentificationField(reader);
                // Passes false so the name and ids read from XML are kept, with no Guid appended.
                CopyProperties(deIdField, false);
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            // The name is trimmed only when it is written, not in memory.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name?.Trim());
            writer.WriteAttributeString(XML_ATTRIBUTE_XPATH, XPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_ID, IsId.ToString());

            // The generator goes out as a child element named "Generator", after the attributes,
            // because attributes must precede child content.
            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
        }
        #endregion IXmlSerializable implementation
    }
}
