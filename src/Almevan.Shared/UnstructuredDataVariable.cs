/*
 * A variable type whose value is not built when instantiated: Instantiate clears
 * InstantiatedObject and registers the variable with the variable context. It carries an optional
 * filter pattern, an optional custom date-time format and a base64-decoding flag. The copy
 * constructor copies these three, WriteXml writes them after the base data, and only the filter
 * pattern adds generator names to the ones the base reports.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    /// <summary>
    /// The unstructured data variable 
    /// </summary>
    public class UnstructuredDataVariable : Variable
    {
        // Elements
        public const string XML_ELEMENT_VARIABLE_FILTER_PATTERN = "VariableFilterPattern";
        public const string XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT = "CustomDateTimeFormat";
        /// <summary>
        /// Unlike the two element names above, this is an attribute name.
        /// </summary>
        public const string XML_ATTRIBUTE_DECODE_FROM_BASE_64_FORMAT  = "DecodeFromBase64Format";
        
        public UnstructuredDataVariable()
        {
        }

        /// <summary>
        /// createId is passed unchanged to the base CopyProperties.
        /// </summary>
        public UnstructuredDataVariable(UnstructuredDataVariable copy, ObjectIdCreationType createId)
            : this()
        {
            this.CopyProperties(copy, createId);
        }

        #region Properties
        /// <summary>
        /// The Variable type
        /// </summary>
        public override VariableType Type
        {
            get
            {
                return VariableType.UnstructuredData; 
            }
        }

        /// <summary>
        /// Indicates/Should indicates if the variable must decode from base64 format
        /// </summary>
        public bool DecodeFromBase64Format { get; set; }

        /// <summary>
        /// The variable filter pattern
        /// </summary>
        public VariableFilterPattern VariableFilterPattern { get; set; }

        /// <summary>
        /// The Custom Date Time Format
        /// </summary>
        public CustomDateTimeFormat CustomDateTimeFormat { get; set; }
        #endregion

        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> retVal = base.GetReferencedGeneratorNames();

            // A null filter pattern, or one without an entry, adds no names, so the base list is
            // returned unchanged.
            if (this.VariableFilterPattern != null && this.VariableFilterPattern.ContainsEntry)
            {
                retVal.AddRange(this.VariableFilterPattern.GetReferencedGeneratorNames());
            }
            return retVal;
        }
        
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            // Cleared first, so no value from an earlier instantiation stays attached once the
            // variable is registered.
            this.InstantiatedObject = null;
            variableContext.AddVariable(this);
        }
        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // Attributes must be written before child elements, so this comes before the elements
            // below; bool.ToString writes "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_DECODE_FROM_BASE_64_FORMAT, this.DecodeFromBase64Format.ToString());

            // The same check as in GetReferencedGeneratorNames, so a pattern without an entry is
            // not written.
            if (this.VariableFilterPattern != null && this.VariableFilterPattern.ContainsEntry)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_VARIABLE_FILTER_PATTERN, this.VariableFilterPattern);
            }
            if (this.CustomDateTimeFormat != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_CUSTOM_DATE_TIME_FORMAT, this.CustomDateTimeFormat);
            }
        }
        
        /// <summary>
        /// Copy properties from another given variable instance
        /// </summary>
        /// <param name="variable">variable from copied</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            UnstructuredDataVariable variableTyped = variable as UnstructuredDataVariable;
            // If the source is another Variable subtype, only the base properties are copied.
            if (variableTyped != null)
            {
                // A null source value leaves this instance's value as it was, which is null for a
                // newly constructed copy.
                if (variableTyped.VariableFilterPattern != null)
                {
                    this.VariableFilterPattern = new VariableFilterPattern(variableTyped.VariableFilterPattern);
                }
                if (variableTyped.CustomDateTimeFormat != null)
                {
                    this.CustomDateTimeFormat = new CustomDateTimeFormat(variableTyped.CustomDateTimeFormat);
                }
                this.DecodeFromBase64Format = variableTyped.DecodeFromBase64Format;
            }
        }
    }
}
