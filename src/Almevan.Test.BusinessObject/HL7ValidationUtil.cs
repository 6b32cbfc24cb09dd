/*
 * Converts between HL7Validation and DataFilter by copying the same thirteen filter fields
 * one-to-one, so a filter edited as a DataFilter can be turned back into a validation and the
 * reverse. Both directions handle a null source the same way: they return an object filled with
 * fixed defaults instead of throwing.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.HL7;

namespace Almevan.Test.BusinessObject
{
    public static class HL7ValidationUtil
    {
        /// <summary>
        /// Criteria takes the validation's RightCriteria, and every other field keeps its own name.
        /// </summary>
        public static DataFilter ToDataFilter(this HL7Validation validation)
        {
            // With a null validation, every field falls back to a default: disabled, And, Is and
            // Equals; Field and FieldRepetition are 0, Component and SubComponent are -1, and the
            // strings are empty.
            Boolean isValid = validation != null;
            return new DataFilter
            {
                Enabled = isValid ? validation.Enabled : false,
                OpeningParentheses = isValid ? validation.OpeningParentheses : String.Empty,
                OperatorType = isValid ? validation.OperatorType : OperatorType.And,
                Segment = isValid ? validation.Segment : String.Empty,
                Field = isValid ? validation.Field : 0,
                FieldRepetition = isValid ? validation.FieldRepetition : 0,
                Component = isValid ? validation.Component : -1,
                SubComponent = isValid ? validation.SubComponent : -1,
                IsType = isValid ? validation.IsType : FilterIsType.Is,
                OperationType = isValid ? validation.OperationType : FilterOperationType.Equals,
                Criteria = isValid ? validation.RightCriteria : String.Empty,
                ClosingParentheses = isValid ? validation.ClosingParentheses : String.Empty,
                Description = isValid ? validation.Description : String.Empty
            };
        }

        /// <summary>
        /// The result is declared as Validation but is always a new HL7Validation. RightCriteria is
        /// filled from Criteria, and a null dataFilter gives the same defaults as ToDataFilter, so
        /// the two methods round-trip these fields.
        /// </summary>
        public static Validation ToHL7Validation(this DataFilter dataFilter)
        {
            Boolean isValid = dataFilter != null;

            HL7Validation hl7Validation =
                new HL7Validation
                {
                    Enabled = isValid ? dataFilter.Enabled : false,
                    OpeningParentheses = isValid ? dataFilter.OpeningParentheses : String.Empty,
                    OperatorType = isValid ? dataFilter.OperatorType : OperatorType.And,
                    Segment = isValid ? dataFilter.Segment : String.Empty,
                    Field = isValid ? dataFilter.Field : 0,
                    FieldRepetition = isValid ? dataFilter.FieldRepetition : 0,
                    Component = isValid ? dataFilter.Component : -1,
                    SubComponent = isValid ? dataFilter.SubComponent : -1,
                    IsType = isValid ? dataFilter.IsType : FilterIsType.Is,
                    OperationType = isValid ? dataFilter.OperationType : FilterOperationType.Equals,
                    RightCriteria = isValid ? dataFilter.Criteria : String.Empty,
                    ClosingParentheses = isValid ? dataFilter.ClosingParentheses : String.Empty,
                    Description = isValid ? dataFilter.Description : String.Empty
                };

            return hl7Validation;
        }
    }
}
