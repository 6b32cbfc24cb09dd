/*
 * Holds one XML validation condition made of an XPath expression, IsType and OperationType
 * choices, a RightCriteria string, an OperatorType and optional opening and closing parentheses
 * strings. Both constructors and ReadXml share CopyProperties to fill an instance from another.
 * Only RightCriteria is rewritten by InstantiateContent and searched by GetMatchesArgs, and
 * WriteXml emits the condition's own settings as attributes between the base class's attribute and
 * element output.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class XMLValidation : Validation
    {
        /// <summary>
        /// Attribute names used by WriteXml; the RightCriteria name also labels its pattern
        /// matches.
        /// </summary>
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_XPATH = "XPath";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_RIGHT_CRITERIA = "RightCriteria";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        public XMLValidation()
        {
        }

        public XMLValidation(XMLValidation copy)
        {
            CopyProperties(copy);
        }

        public override ValidationType Type => ValidationType.XML;

        /// <summary>
        /// The XPath expression
        /// </summary>
        public string XPath { get; set; }

        public FilterIsType IsType { get; set; }

        /// <summary>
        /// What operation on the data type.
        /// </summary>
        public FilterOperationType OperationType { get; set; }

        /// <summary>
        /// The only text of this validation that InstantiateContent rewrites and GetMatchesArgs
        /// searches.
        /// </summary>
        public string RightCriteria { get; set; }

        /// <summary>
        /// The logical function to use to the next filter.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        public string OpeningParentheses { get; set; }

        public string ClosingParentheses { get; set; }

        public override void InstantiateContent(System.Func<string, string> instantiateContentFunc)
        {
            // Only RightCriteria goes through the instantiation function; XPath and the other
            // fields stay as written.
            RightCriteria = instantiateContentFunc(RightCriteria);
        }

        public override T CreateInstantiatedValidation<T>()
        {
            // Returns a fresh copy; the as cast gives null when T is neither XMLValidation nor a
            // type it derives from.
            return new XMLValidation(this) as T;
        }

        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
        {
            var args = new List<ObjectPropertyMatchPatternArgs>();

            // Null or empty criteria never match. Regex mode keeps the matches found; plain mode
            // uses case-sensitive ordinal Contains and attaches none.
            if (!string.IsNullOrEmpty(RightCriteria))
            {
                if (useRegex)
                {
                    var matches = Regex.Matches(RightCriteria, pattern);
                    if (matches.Count > 0)
                    {
                        args.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_RIGHT_CRITERIA, matches));
                    }
                }
                else
                {
                    if (RightCriteria.Contains(pattern))
                    {
                        args.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_RIGHT_CRITERIA));
                    }
                }
            }

            return args;
        }

        public override Validation Copy()
        {
            return new XMLValidation(this);
        }

        public override void ReadXml(XmlReader reader)
        {
            // Reads into a temporary instance, then copies its values into this one.
            var copy = ScenarioSuiteReaderUtil.ReadValidation<XMLValidation>(reader);
            CopyProperties(copy);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Base attributes come first and WriteXmlElement last, because XmlWriter requires all
            // attributes before any child content.
            WriteXmlAttribute(writer);
            writer.WriteAttributeString(XML_XPATH, XPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_TYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_RIGHT_CRITERIA, RightCriteria);
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());

            // Parentheses attributes are left out when null or empty, unlike XPath and
            // RightCriteria, which are always written.
            if (!string.IsNullOrEmpty(OpeningParentheses))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_OPENING_PARENTHESES, OpeningParentheses);
            }

            if (!string.IsNullOrEmpty(ClosingParentheses))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CLOSING_PARENTHESES, ClosingParentheses);
            }

            WriteXmlElement(writer);
        }

        private void CopyProperties(XMLValidation copy)
        {
            // The base copy runs even for a null source; the XML fields are copied only when the
            // source is non-null.
            base.CopyProperties(copy);
            if (copy != null)
            {
                XPath = copy.XPath;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                RightCriteria = copy.RightCriteria;
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                ClosingParentheses = copy.ClosingParentheses;
            }
        }
    }
}
