/*
 * Describes a variable that carries an XPath expression and reports type XmlField. Its generator
 * references add any names that Generator.ExtractGeneratorNames finds in the XPath, instantiation
 * clears the instantiated object and registers the variable in the variable context, and XML
 * output and copying extend the base versions with the XPath.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// The XmlField variable 
    /// </summary>
    public class XmlFieldVariable : Variable
    {
        public const string XML_ATTRIBUTE_XPATH = "XPath";

        public XmlFieldVariable()
        {
        }

        public XmlFieldVariable(XmlFieldVariable copy, ObjectIdCreationType createId) : this()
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
                return VariableType.XmlField;
            }
        }

        /// <summary>
        /// The xml path 
        /// </summary>
        public string XPath { get; set; }
        #endregion

        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> retVal = base.GetReferencedGeneratorNames();
            // Extract generator names in the XPath
            if (!string.IsNullOrEmpty(this.XPath))
            {
                // Appended to the base list without removing duplicates.
                retVal.AddRange(Generator.ExtractGeneratorNames(this.XPath));
            }
            return retVal;
        }
        
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            // No object is built here; the value is cleared and the variable is only registered,
            // replacing any entry with the same Id.
            this.InstantiatedObject = null;
            variableContext.AddVariable(this);
        }
        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // Written after the base attributes, so it follows them on the same element.
            writer.WriteAttributeString(XML_ATTRIBUTE_XPATH, this.XPath);
        }
        
        /// <summary>
        /// Copy properties from another given variable instance
        /// </summary>
        /// <param name="variable">variable from copied</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            XmlFieldVariable variableTyped = variable as XmlFieldVariable;
            // When the source is not an XmlFieldVariable only the base properties are copied and
            // XPath keeps its current value.
            if (variableTyped != null)
            {
                XPath = variableTyped.XPath;
                this.InstantiatedObject = variableTyped.InstantiatedObject;
            }
        }
    }
}
