/*
 * Converts EndOfLineDelimiterType values to the line-break characters they name and to localized
 * labels, and builds label/value pairs for all members or a chosen subset.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class EndOfLineDelimiterTypeUtil {

        public static string GetValue(this EndOfLineDelimiterType type) {
            // Each letter stands for one character in order, R for carriage return and N for line
            // feed, so RN yields \r\n and NR the reversed \n\r.
            switch (type) {
                case EndOfLineDelimiterType.R:
                    return "\r";
                case EndOfLineDelimiterType.N:
                    return "\n";
                case EndOfLineDelimiterType.RN:
                    return "\r\n";
                case EndOfLineDelimiterType.NR:
                    return "\n\r";
                default:
                    // Any other member maps to an empty string instead of throwing, so callers get
                    // no delimiter for it.
                    return string.Empty;
            }
        }

        public static string GetDisplayName(this EndOfLineDelimiterType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblEndOfLineDelimiterType_" + type.ToString());
        }

        public static List<KeyValuePair<string, EndOfLineDelimiterType>> GetKeyValuePairs() {
            return GetKeyValuePairs(EnumUtil.GetAll<EndOfLineDelimiterType>().ToArray());
        }

        public static List<KeyValuePair<string, EndOfLineDelimiterType>> GetKeyValuePairs(params EndOfLineDelimiterType[] types) {
            return types.Select(entry => new KeyValuePair<string, EndOfLineDelimiterType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
