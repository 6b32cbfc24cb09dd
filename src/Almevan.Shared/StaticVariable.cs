/*
 * Defines a variable whose value is a fixed text, with generator names in that text substituted at
 * instantiation. The text is stored in ValueContent, written as an XML attribute and carried over
 * by CopyProperties.
 */
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class StaticVariable : Variable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_VALUE_CONTENT = "ValueContent";

        #endregion


        #region PROPERTIES

        public override VariableType Type { get { return VariableType.Static; } }

        public string ValueContent { get; set; }
        #endregion


        #region CONSTRUCTORS

        public StaticVariable() { }
        public StaticVariable(StaticVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion


        #region METHODS

        /// <summary>
        /// Adds generator names found in the text, so the generators this variable refers to are
        /// included in the base list.
        /// </summary>
        public override List<string> GetReferencedGeneratorNames()
        {
            var result = base.GetReferencedGeneratorNames();
            if (!string.IsNullOrEmpty(ValueContent)) { result.AddRange(Generator.ExtractGeneratorNames(ValueContent)); }
            return result;
        }

        /// <summary>
        /// With no generator context or empty text, the stored text itself, possibly null, becomes
        /// the value. Registration in the context happens in every case.
        /// </summary>
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            string valueContent = !string.IsNullOrEmpty(ValueContent) && generatorContext != null ? generatorContext.ReplaceGeneratorNames(ValueContent) : ValueContent;
            InstantiatedObject = valueContent;
            variableContext.AddVariable(this);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE_CONTENT, ValueContent);
        }
        /// <summary>
        /// ValueContent is copied only when the source is a StaticVariable; otherwise just the base
        /// properties are taken.
        /// </summary>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            var copyVariable = variable as StaticVariable;
            if (copyVariable != null)
            {
                ValueContent = copyVariable.ValueContent;
            }
        }

        #endregion
    }

}
