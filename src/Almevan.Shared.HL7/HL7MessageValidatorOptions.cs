using System;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The hl7 message validator options.
    /// </summary>
    [Flags]
    public enum HL7MessageValidatorOptions
    {
        /// <summary>
        /// The none
        /// </summary>
        None = 0x00000000,
        /// <summary>
        /// The consider field with empty components as empty
        /// </summary>
        ConsiderFieldWithEmptyComponentsAsEmpty = 0x00000001,
        /// <summary>
        /// The ignore extra field delimiter.
        /// </summary>
        IgnoreExtraFieldDelimiter = 0x00000002
    }
}
