/*
 * Translates data type codes such as DTM, DT, TM, NM and SI into three forms: a basic type, a
 * field data type, and a date/time label. Each method compares the code exactly and
 * case-sensitively, and any unmatched code, including null, falls to its default.
 */
using System;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Iguana.UI.Presentation.Util
{
    /// <summary>
    /// Utility methods for definition
    /// </summary>
    public class DefinitionUtil
    {
        /// <summary>
        /// Only SI gives Integer, and NM gives Decimal; every other unlisted code becomes String.
        /// </summary>
        public static BaseBasicDataType GetBasicType(string dataType)
        {
            switch (dataType)
            {
                case "DTM": return BaseBasicDataType.DateTime;
                case "DT": return BaseBasicDataType.Date;
                case "TM": return BaseBasicDataType.Time;
                case "NM": return BaseBasicDataType.Decimal;
                case "SI": return BaseBasicDataType.Integer;//SeqId
                default: return BaseBasicDataType.String;
            }
        }

        /// <summary>
        /// Unlike GetBasicType, TM and DT both collapse into DateTime here, and NM becomes Double.
        /// </summary>
        public static FieldDataType GetDataType(string dataType)
        {
            switch (dataType)
            {
                case "TM":
                case "DT":
                case "DTM":
                    return FieldDataType.DateTime;
                case "NM":
                    return FieldDataType.Double;
                default:
                    return FieldDataType.String;
            }
        }

        /// <summary>
        /// Codes other than the three date/time codes return an empty string rather than null.
        /// </summary>
        public static string GetDateTimeRef(string dataType)
        {
            switch (dataType)
            {
                case "TM": return "Time";
                case "DT": return "Date";
                case "DTM": return "DateTime";
                default: return string.Empty;
            }
        }

    }
}
