using System;
using System.Collections.Generic;
using System.Text;
using Almevan.Connectors.HL7;

namespace Almevan.Connectors.Rhapsody.Util
{
    public class DefinitionUtil
    {
        private static HashSet<string> _possibleDataTypes;
        private static HashSet<string> PossibleDataTypes
        {
            get
            {
                if (_possibleDataTypes == null)
                {
                    _possibleDataTypes = new HashSet<string>
                    {
                        "ST",
                        "TX",
                        "FT",
                        "NM",
                        "ID",
                        "IS",
                        "SI",
                        "TN",
                        "TM",
                        "DT",
                        "DTM",
                    };
                }

                return _possibleDataTypes;
            }
        }

        /// <summary>
        /// Retrieves the expected base type of the field or component datatype.
        /// </summary>
        /// <param name="dataType">The field or component datatype.</param>
        /// <returns>The base type of the field or component. If not a valid case, <see cref="BaseBasicDataType.String"/> is returned.</returns>
        public static BaseBasicDataType GetBasicType(string dataType)
        {
            switch (dataType)
            {
                case "DTM":
                    return BaseBasicDataType.DateTime;
                case "DT":
                    return BaseBasicDataType.Date;
                case "TM":
                    return BaseBasicDataType.Time;
                case "SI":
                    return BaseBasicDataType.SequentialID;
                case "NM":
                    return BaseBasicDataType.Number;
                case "ST":
                case "TX":
                case "FT":
                case "ID":
                case "IS":
                case "TN":
                default:
                    return BaseBasicDataType.String;
            }
        }

        /// <summary>
        /// Retrieves the expected datatype of a known base type.
        /// </summary>
        /// <param name="basicType">The base type of the field or component.</param>
        /// <returns>The expected known datatype. If not a valid case, "ST" is returned.</returns>
        public static string GetDataType(BaseBasicDataType basicType)
        {
            switch (basicType)
            {
                case BaseBasicDataType.DateTime:
                    return "DTM";
                case BaseBasicDataType.Date:
                    return "DT";
                case BaseBasicDataType.Time:
                    return "TM";
                case BaseBasicDataType.SequentialID:
                    return "SI";
                case BaseBasicDataType.Number:
                    return "NM";
                case BaseBasicDataType.String:
                default:
                    return "ST";
            }
        }

        /// <summary>
        /// Determines whether the supplied datatype exists in the list of possible datatypes.
        /// </summary>
        /// <returns>True if the datatype is present in the possibles, false otherwise.</returns>
        public static bool IsPossibleDataType(string dataType) => PossibleDataTypes.Contains(dataType);

        /// <summary>
        /// Removes all characters that are invalid for a name, like in messages.
        /// An empty string is returned if the name is null or empty.
        /// </summary>
        /// <param name="name">The name to be sanitized.</param>
        public static string GetSanitizedName(string name) {
            if (!string.IsNullOrEmpty(name))
            {
                var sanitized = new StringBuilder();
                foreach (var c in name)
                {
                    if ((c > 31 && c < 253) || c == '\t' || c == '\n' || c == '\r')
                    {
                        sanitized.Append(c);
                    }
                }

                return sanitized.ToString();
            }

            return string.Empty;
        }
    }
}
