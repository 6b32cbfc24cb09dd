namespace Almevan.Shared.HL7
{
    public static class HL7MessageValidatorOptionsUtil
    {
        /// <summary>
        /// Indicates if the "Consider Field With Empty Components As Empty" flag was enabled in the <see cref="HL7MessageValidatorOptions"/>.
        /// </summary>
        /// <param name="options">The <see cref="HL7MessageValidatorOptions"/> options.</param>
        /// <returns>True if the option was enabled; otherwise, false.</returns>
        public static bool ConsiderFieldWithEmptyComponentsAsEmptyEnabled(this HL7MessageValidatorOptions options)
        {
            return (options & HL7MessageValidatorOptions.ConsiderFieldWithEmptyComponentsAsEmpty) == HL7MessageValidatorOptions.ConsiderFieldWithEmptyComponentsAsEmpty;
        }

        /// <summary>
        /// Indicates if the "Ignore Extra Field Delimiter" flag was enabled in the <see cref="HL7MessageValidatorOptions"/>.
        /// </summary>
        /// <param name="options">The <see cref="HL7MessageValidatorOptions"/> options.</param>
        /// <returns>True if the option was enabled; otherwise, false.</returns>
        public static bool IgnoreExtraFieldDelimiterEnabled(this HL7MessageValidatorOptions options)
        {
            return (options & HL7MessageValidatorOptions.IgnoreExtraFieldDelimiter) == HL7MessageValidatorOptions.IgnoreExtraFieldDelimiter;
        }
    }
}
