/*
 * Converts between XMLValidation and DataFilter in both directions, copying each filter setting
 * across. RightCriteria and Criteria are the one pair whose names differ. A null input does not
 * throw; it yields a new object filled with defaults: disabled, And, Is, Like and empty strings.
 */
using Almevan.Shared;
using Almevan.Shared.Xml;

namespace Almevan.Test.BusinessObject
{
    public static class XMLValidationUtil
    {
        public static DataFilter ToDataFilter(this XMLValidation validation)
        {
            // The null check is taken once, and every property below branches on it, so a null
            // validation gets the default for each field.
            var isNotNullValidation = validation != null;
            return new DataFilter
            {
                Enabled = isNotNullValidation ? validation.Enabled : false,
                OpeningParentheses = isNotNullValidation ? validation.OpeningParentheses : string.Empty,
                OperatorType = isNotNullValidation ? validation.OperatorType : OperatorType.And,
                XPath = isNotNullValidation ? validation.XPath : string.Empty,
                IsType = isNotNullValidation ? validation.IsType : FilterIsType.Is,
                OperationType = isNotNullValidation ? validation.OperationType : FilterOperationType.Like,
                Criteria = isNotNullValidation ? validation.RightCriteria : string.Empty,
                ClosingParentheses = isNotNullValidation ? validation.ClosingParentheses : string.Empty,
            };
        }

        /// <summary>
        /// The result is built as an XMLValidation but returned through the Validation type.
        /// </summary>
        public static Validation ToXMLValidation(this DataFilter dataFilter)
        {
            var isNotNullDataFilter = dataFilter != null;
            // The defaults here match those in ToDataFilter, so a null in either direction gives
            // equivalent default settings.
            return new XMLValidation
            {
                Enabled = isNotNullDataFilter ? dataFilter.Enabled : false,
                OpeningParentheses = isNotNullDataFilter ? dataFilter.OpeningParentheses : string.Empty,
                OperatorType = isNotNullDataFilter ? dataFilter.OperatorType : OperatorType.And,
                XPath = isNotNullDataFilter ? dataFilter.XPath : string.Empty,
                IsType = isNotNullDataFilter ? dataFilter.IsType : FilterIsType.Is,
                OperationType = isNotNullDataFilter ? dataFilter.OperationType : FilterOperationType.Like,
                RightCriteria = isNotNullDataFilter ? dataFilter.Criteria : string.Empty,
                ClosingParentheses = isNotNullDataFilter ? dataFilter.ClosingParentheses : string.Empty,
            };
        }
    }
}
