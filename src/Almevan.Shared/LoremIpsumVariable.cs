/*
 * Generates random lorem ipsum text bounded by LimitationMin and LimitationMax, with a chance of
 * null when AllowNull is set. Those settings are written as XML attributes.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class LoremIpsumVariable : Variable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";

        #endregion


        #region PROPERTIES

        public LoremIpsumVariable()
        {
            // New instances start at 12 and 27, taken from the overridden defaults; the copy
            // constructor runs this first and then overwrites them with the source's values.
            this.LimitationMin = this.DefaultLimitationMin;
            this.LimitationMax = this.DefaultLimitationMax;
        }
        public LoremIpsumVariable(LoremIpsumVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        public override VariableType Type { get { return VariableType.LoremIpsum; } }

        public bool AllowNull { get; set; }
        public double LimitationMin { get; set; }
        public double LimitationMax { get; set; }

        public override int DefaultLimitationMin { get { return 12; } }
        public override int DefaultLimitationMax { get { return 27; } }

        #endregion


        #region METHODS

        public override List<string> GetReferencedGeneratorNames()
        {
            return base.GetReferencedGeneratorNames();
        }

        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            // Without AllowNull, text is always produced; with it, RandomUtil.ValidPossibility(10)
            // returning true leaves the value null. The bounds are truncated to int, e.g. 12.7
            // becomes 12.
            if (!AllowNull || !Almevan.Shared.Util.RandomUtil.ValidPossibility(10)) { InstantiatedObject = RandomUtil.GetLoremIpsum((int)LimitationMin, (int)LimitationMax); }
            // Registered whether or not text was produced, so the variable is in the context
            // either way.
            variableContext.AddVariable(this);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());
        }
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            // A source of another Variable type copies only base properties, leaving the defaults
            // 12 and 27 in place.
            var copyVariable = variable as LoremIpsumVariable;
            if (copyVariable != null)
            {
                AllowNull = copyVariable.AllowNull;
                LimitationMin = copyVariable.LimitationMin;
                LimitationMax = copyVariable.LimitationMax;
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        #endregion
    }

}
