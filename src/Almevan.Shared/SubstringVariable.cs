using System.Collections.Generic;
using Almevan.Shared.Util;
using System;
using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// Variable that returns a sub-string of a generated value
    /// </summary>
    public class SubstringVariable : Variable
    {
        // allow or not to apply random value to AllowNull. Very useful when we need to build some data with NULL to 
        // represent nothing.
        public const string XML_ATTRIBUTE_ALLOW_NULL        = "AllowNull";
        public const string XML_ATTRIBUTE_LIMITATION_MIN    = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX    = "LimitationMax";
        public const string XML_ATTRIBUTE_REFERENCE         = "Reference";
        public const string XML_ATTRIBUTE_REFERENCE_VARIABLE = "ReferenceVariable";

        public SubstringVariable()
        {
            this.LimitationMin = this.DefaultLimitationMin;
            this.LimitationMax = this.DefaultLimitationMax;
        }

        public SubstringVariable(SubstringVariable copy, ObjectIdCreationType createId) : this()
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
                return VariableType.Substring;
            }
        }

        /// <summary>
        /// indicates or not to use NULL
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// the minimum length of the string
        /// </summary>
        public double LimitationMin { get; set; }
        
        /// <summary>
        /// the maximum length of the string
        /// </summary>
        public double LimitationMax { get; set; }

        /// <summary>
        /// the Reference in order to extract sub-string
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// the Variable providing for the Reference to extract sub-string
        /// </summary>
        public string ReferenceVariable { get; set; }
        
        public override int DefaultLimitationMin
        {
            get { return 0; }
        }

        public override int DefaultLimitationMax
        {
            get { return int.MaxValue; }
        }

        #endregion

        public override List<string> GetReferencedGeneratorNames()
        {
            List<string> retVal = base.GetReferencedGeneratorNames();
            //  Get the referenced variable name if any
            if (!string.IsNullOrEmpty(this.ReferenceVariable))
            {
                retVal.Add(this.ReferenceVariable);
            }

            return retVal;
        }
        
        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            this.InstantiatedObject = null;

            if (!string.IsNullOrEmpty(this.ReferenceVariable) && generatorContext != null)
            {
                Reference = generatorContext.GetGeneratorValue(this.ReferenceVariable, true);
            }
            if (!this.AllowNull || !RandomUtil.ValidPossibility(10))
            {
                if (!string.IsNullOrEmpty(this.Reference))
                {
                    double minimum = this.LimitationMin < 0 ? 0 : LimitationMin;
                    double max = this.LimitationMax;
                    double length = ((max == int.MaxValue) || (max < minimum) || (max >= this.Reference.Length)) ? this.Reference.Length : max;
                    this.InstantiatedObject = (this.Reference.Length > minimum) ? this.Reference.Substring((int)minimum, (int)length - (int)minimum) : string.Empty;
                }
                else
                {
                    this.InstantiatedObject = string.Empty;
                }
            }
            variableContext.AddVariable(this);
        }
        
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, this.AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, this.LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, this.LimitationMax.ToString());
            if (!string.IsNullOrEmpty(this.Reference))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE, this.Reference);
            }
            if (!string.IsNullOrEmpty(this.ReferenceVariable))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REFERENCE_VARIABLE, this.ReferenceVariable);
            }
        }

        /// <summary>
        /// Copy properties from another given variable instance
        /// </summary>
        /// <param name="variable">variable from copied</param>
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            SubstringVariable variableTyped = variable as SubstringVariable;
            if (variableTyped != null)
            {
                AllowNull = variableTyped.AllowNull;
                LimitationMin = variableTyped.LimitationMin;
                LimitationMax = variableTyped.LimitationMax;
                Reference = variableTyped.Reference;
                ReferenceVariable = variableTyped.ReferenceVariable;
                this.InstantiatedObject = variableTyped.InstantiatedObject;
            }
        }
    }
}
