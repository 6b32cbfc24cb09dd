/*
 * Describes one filter condition on a data set row: a column, an IsType and OperationType
 * comparison against RightCriteria, joined to neighbouring conditions by OperatorType and by
 * optional parenthesis text. It extends Validation and calls the base CopyProperties,
 * WriteXmlAttribute and WriteXmlElement around its own fields. Copy, CreateInstantiatedValidation
 * and ReadXml all end in the same CopyProperties, so a new property must be added there, in
 * WriteXml and in the ScenarioSuiteReaderUtil read path together.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Provides a validation based on dataset values.
    /// </summary>
    public class DataSetValidation : Validation
    {
        #region Consts

        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_RIGHT_CRITERIA = "RightCriteria";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        #endregion

        public DataSetValidation() { }

        public DataSetValidation(DataSetValidation copy)
        {
            CopyProperties(copy);
        }

        #region Properties

        public override ValidationType Type { get { return ValidationType.DataSet; } }

        public string ColumnName { get; set; }

        public FilterIsType IsType { get; set; }

        public FilterOperationType OperationType { get; set; }

        public string RightCriteria { get; set; }

        public OperatorType OperatorType { get; set; }

        public string OpeningParentheses { get; set; }

        public string ClosingParentheses { get; set; }

        #endregion

        #region Public methods

        public override void InstantiateContent(Func<string, string> instantiateContentFunc)
        {
            // Only RightCriteria goes through the instantiation function; column name and
            // parentheses keep their literal text.
            RightCriteria = instantiateContentFunc.Invoke(RightCriteria);
        }

        public override T CreateInstantiatedValidation<T>()
        {
            // Builds a separate copy so the original stays uninstantiated; the as cast yields null
            // when T is neither DataSetValidation nor one of its base types.
            return new DataSetValidation(this) as T;
        }

        /// <summary>
        /// Searches only RightCriteria and returns at most one entry, tagged with the RightCriteria
        /// attribute name. Example: RightCriteria "{user}" and pattern "user" give one entry in
        /// plain mode, while a null or empty RightCriteria gives an empty list.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex)
        {
            var args = new List<ObjectPropertyMatchPatternArgs>();

            if (!string.IsNullOrEmpty(RightCriteria))
            {
                if (useRegex)
                {
                    // Regex mode keeps the MatchCollection, so callers get every match found.
                    var matches = Regex.Matches(RightCriteria, pattern);
                    if (matches.Count > 0)
                    {
                        args.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_RIGHT_CRITERIA, matches));
                    }
                }
                else
                {
                    // Plain mode uses string.Contains, an ordinal, case-sensitive test, and
                    // records no match positions.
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
            return new DataSetValidation(this);
        }

        #endregion

        #region Private methods

        private void CopyProperties(DataSetValidation copy)
        {
            // Base properties are copied before the null check, so the base method also receives a
            // null copy.
            base.CopyProperties(copy);

            if (copy != null)
            {
                OpeningParentheses = copy.OpeningParentheses;
                OperatorType = copy.OperatorType;
                ColumnName = copy.ColumnName;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                RightCriteria = copy.RightCriteria;
                ClosingParentheses = copy.ClosingParentheses;
            }
        }

        #endregion

        #region IXmlSerializable

        public override void ReadXml(XmlReader reader)
        {
            var copy = ScenarioSuiteReaderUtil.ReadValidation<DataSetValidation>(reader);
            CopyProperties(copy);
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Base attributes come first, and WriteXmlElement runs last because no attribute can
            // follow element content.
            WriteXmlAttribute(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_NAME, ColumnName);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_TYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_RIGHT_CRITERIA, RightCriteria);
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());
            // The parenthesis attributes are left out when empty, while the other attributes here
            // are always written.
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

        #endregion
    }
}
