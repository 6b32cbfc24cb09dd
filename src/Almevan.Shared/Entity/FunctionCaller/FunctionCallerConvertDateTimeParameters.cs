/*
 * Parses the argument text of a date/time conversion call into the value to convert, a source
 * format and a destination format. The text is split on commas into exactly three double-quoted
 * parts. Each part is trimmed and its quotes removed, and the keywords HL7 and FHIR in the two
 * format positions are replaced by fixed .NET format strings. Any other shape throws
 * FunctionCallerException with a localized message.
 */
using System;

using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.Entity.FunctionCaller
{
    public class FunctionCallerConvertDateTimeParameters
    {
        public FunctionCallerConvertDateTimeParameters(string parameterContent)
        {
            // Commas are not escaped, so a quoted value or format that itself contains a comma
            // splits into more than three parts and is rejected.
            var parameters = parameterContent.Split(',');
            if (parameters.Length == 3)
            {
                DateTimeToConvert = ValidateParameterAndRemoveQuotes(parameters[0]);

                SourceFormat =  ValidateParameterAndRemoveQuotes(parameters[1]);
                // Example: for "\"x\", \"HL7\", \"dd/MM/yyyy\"", SourceFormat becomes
                // yyyyMMddHHmmsszzzz and DestinationFormat stays dd/MM/yyyy, because only the
                // exact keywords are replaced.
                SourceFormat = ReplaceHardCodedDateTimeFormat(SourceFormat);

                DestinationFormat = ValidateParameterAndRemoveQuotes(parameters[2]);
                DestinationFormat = ReplaceHardCodedDateTimeFormat(DestinationFormat);
            }
            else
            {
                throw new FunctionCallerException(ResourceUtil.GetResource(Resource.ResourceManager, "lblFunctionCallerConvertDateTimeParameters_InvalidFunctionParameters"));
            }
        }

        #region Constants

        public const string HL7_CONVERSION_PARAMETER = "HL7";
        public const string HL7_DATE_FORMAT = "yyyyMMddHHmmsszzzz";

        public const string FHIR_CONVERSION_PARAMETER = "FHIR";
        public const string FHIR_DATE_FORMAT = "yyyy-MM-ddTHH:mm:sszzz";

        #endregion

        #region Properties

        public string DateTimeToConvert { get; set; }
        public string SourceFormat { get; set; }
        public string DestinationFormat { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// The comparison is exact and case-sensitive on the trimmed, unquoted text, so "hl7"
        /// passes through unchanged as a literal format string.
        /// </summary>
        private string ReplaceHardCodedDateTimeFormat(string parameter)
        {
            if (parameter == HL7_CONVERSION_PARAMETER)
            {
                return HL7_DATE_FORMAT;
            }
            else if (parameter == FHIR_CONVERSION_PARAMETER)
            {
                return FHIR_DATE_FORMAT;
            }
            return parameter;
        }

        private string ValidateParameterAndRemoveQuotes(string parameter)
        {
            parameter = parameter.Trim();

            // Trim('"') removes every leading and trailing quote, so ""a"" becomes a. A lone quote
            // passes this check and becomes an empty string.
            if (!string.IsNullOrEmpty(parameter) && parameter.StartsWith("\"") && parameter.EndsWith("\""))
            {
                return parameter.Trim('"');
            }
            else
            {
                throw new FunctionCallerException(ResourceUtil.GetResource(Resource.ResourceManager, "lblFunctionCallerConvertDateTimeParameters_InvalidFunctionParameters"));
            }
        }

        #endregion
    }
}
