/*
 * Generates random strings whose length lies between LimitationMin and LimitationMax, drawn from
 * the character classes switched on by the Include flags. Special characters are taken from
 * IncludeSpecialCharacterList. That list may also hold generator tokens, which are reported as
 * referenced generator names. Settings are serialized as XML attributes and copied field by field.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class StringVariable : Variable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_ALLOW_NULL = "AllowNull";
        public const string XML_ATTRIBUTE_LIMITATION_MIN = "LimitationMin";
        public const string XML_ATTRIBUTE_LIMITATION_MAX = "LimitationMax";
        public const string XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER = "IncludeLowercaseLetter";
        public const string XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER = "IncludeUppercaseLetter";
        public const string XML_ATTRIBUTE_INCLUDE_DIGIT = "IncludeDigit";
        public const string XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER = "IncludeSpecialCharacter";
        public const string XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST = "IncludeSpecialCharacterList";

        #endregion


        #region PROPERTIES

        public StringVariable()
        {
            this.LimitationMin = this.DefaultLimitationMin;
            this.LimitationMax = this.DefaultLimitationMax;
            // By default only uppercase letters are on; lowercase letters, digits and special
            // characters stay off until set. The special list is preset, but it only counts for
            // references and XML while IncludeSpecialCharacter is true.
            IncludeUppercaseLetter = true;
            IncludeSpecialCharacterList = "#!@$%?&*+=";
        }
        public StringVariable(StringVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        public override VariableType Type { get { return VariableType.String; } }

        public bool AllowNull { get; set; }
        public double LimitationMin { get; set; }
        public double LimitationMax { get; set; }
        public bool IncludeLowercaseLetter { get; set; }
        public bool IncludeUppercaseLetter { get; set; }
        public bool IncludeDigit { get; set; }
        public bool IncludeSpecialCharacter { get; set; }
        public string IncludeSpecialCharacterList { get; set; }

        public override int DefaultLimitationMin { get { return 1; } }
        public override int DefaultLimitationMax { get { return 10; } }

        #endregion


        #region METHODS

        public override List<string> GetReferencedGeneratorNames()
        {
            var result = base.GetReferencedGeneratorNames();
            // Names are extracted only when special characters are on and the list is non-empty;
            // otherwise the base list is returned unchanged.
            if (IncludeSpecialCharacter && !string.IsNullOrEmpty(IncludeSpecialCharacterList)) { result.AddRange(Generator.ExtractGeneratorNames(IncludeSpecialCharacterList)); }
            return result;
        }

        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            InstantiatedObject = null;
            // Null only when AllowNull is set and RandomUtil.ValidPossibility(10) returns true.
            // The double bounds are truncated, e.g. 1.9 and 10.5 become 1 and 10, and all flags
            // and the list go to RandomUtil.GetString in one call.
            if (!AllowNull || !Almevan.Shared.Util.RandomUtil.ValidPossibility(10)) { InstantiatedObject = RandomUtil.GetString((int)LimitationMin, (int)LimitationMax, IncludeLowercaseLetter, IncludeUppercaseLetter, IncludeDigit, IncludeSpecialCharacter, IncludeSpecialCharacterList); }
            // Registered whether or not a string was produced.
            variableContext.AddVariable(this);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_ALLOW_NULL, AllowNull.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MIN, LimitationMin.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMITATION_MAX, LimitationMax.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_LOWERCASE_LETTER, IncludeLowercaseLetter.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_UPPERCASE_LETTER, IncludeUppercaseLetter.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_DIGIT, IncludeDigit.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER, IncludeSpecialCharacter.ToString());
            // The list is written only with the flag on, so a list set while the flag is off is
            // not serialized.
            if (IncludeSpecialCharacter) { writer.WriteAttributeString(XML_ATTRIBUTE_INCLUDE_SPECIAL_CHARACTER_LIST, IncludeSpecialCharacterList); }
        }
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            // Another Variable type as source copies base properties only, leaving the constructor
            // defaults.
            var copyVariable = variable as StringVariable;
            if (copyVariable != null)
            {
                AllowNull = copyVariable.AllowNull;
                LimitationMin = copyVariable.LimitationMin;
                LimitationMax = copyVariable.LimitationMax;
                IncludeLowercaseLetter = copyVariable.IncludeLowercaseLetter;
                IncludeUppercaseLetter = copyVariable.IncludeUppercaseLetter;
                IncludeDigit = copyVariable.IncludeDigit;
                IncludeSpecialCharacter = copyVariable.IncludeSpecialCharacter;
                IncludeSpecialCharacterList = copyVariable.IncludeSpecialCharacterList;
                // The last generated string is copied as well.
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        #endregion
    }

}
