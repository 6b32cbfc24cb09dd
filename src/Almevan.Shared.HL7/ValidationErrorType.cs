namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The validation error type.
    /// </summary>
    public enum ValidationErrorType
    {
        /// <summary>
        /// The position segment mismatched
        /// </summary>
        PositionSegment,
        /// <summary>
        /// The minimum segment count mismatched
        /// </summary>
        MinSegment,
        /// <summary>
        /// The minimum field count mismatched
        /// </summary>
        MinField,
        /// <summary>
        /// The maximum segment count mismatched
        /// </summary>
        MaxSegment,
        /// <summary>
        /// The maximum field count mismatched
        /// </summary>
        MaxField,
        /// <summary>
        /// The unsupported message
        /// </summary>
        UnsupportedMessage,
        /// <summary>
        /// The unsupported segment
        /// </summary>
        UnsupportedSegment,
        /// <summary>
        /// The unsupported field
        /// </summary>
        UnsupportedField,
        /// <summary>
        /// The unsupported component
        /// </summary>
        UnsupportedComponent,
        /// <summary>
        /// The unsupported sub component
        /// </summary>
        UnsupportedSubComponent,
        /// <summary>
        /// The data type mismatch
        /// </summary>
        DataType,
        /// <summary>
        /// The value does not match the table id expected.
        /// </summary>
        RestrictedValue,
        /// <summary>
        /// The value does not have the max length
        /// </summary>
        Length,
        /// <summary>
        /// The validation rule
        /// </summary>
        ValidationRule
    }
}
