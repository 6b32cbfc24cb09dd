/*
 * Gives UsageType values localised labels, lists them as key/value pairs, and compares two usages.
 * IsPresenceComparable, GetSimplestUsage and IsSimilarUsage each decide a pair purely by fixed
 * rules on which members the two values are.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    public static class UsageTypeUtil
    {
        public static string GetDisplayName(this UsageType usageType) =>
            ResourceUtil.GetResource(Resource.ResourceManager, "lblUsageType_" + usageType);

        /// <summary>
        /// Each pair is (label, member name). The label is the plain name when valueOnly is true
        /// and the resource text otherwise, and the order follows Enum.GetValues.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetValues(bool valueOnly)
        {
            var lookups = new List<KeyValuePair<string, string>>();

            foreach (UsageType TypeEntry in Enum.GetValues(typeof(UsageType)))
                lookups.Add(new KeyValuePair<string, string>(valueOnly ? TypeEntry.ToString() : TypeEntry.GetDisplayName(),
                    TypeEntry.ToString()));

            return lookups;
        }

        /// <summary>
        /// Same as GetValues, except that the value side of each pair is the UsageType itself.
        /// </summary>
        public static List<KeyValuePair<string, UsageType>> GetKVPs(bool valueOnly)
        {
            var lookups = new List<KeyValuePair<string, UsageType>>();

            foreach (UsageType TypeEntry in Enum.GetValues(typeof(UsageType)))
                lookups.Add(new KeyValuePair<string, UsageType>(valueOnly ? TypeEntry.ToString() : TypeEntry.GetDisplayName(),
                    TypeEntry));

            return lookups;
        }

        /// <summary>
        /// Order matters: usageType must be O, B, W, X, C, CE or RE for NONE or RE to qualify, so
        /// (C, NONE) is true but (NONE, C) is false. B, W and X are also comparable with O, C and
        /// CE.
        /// </summary>
        public static bool IsPresenceComparable(this UsageType usageType, UsageType otherUsageType)
        {
            switch (usageType)
            {
                case UsageType.O:
                case UsageType.B:
                case UsageType.W:
                case UsageType.X:
                case UsageType.C:
                case UsageType.CE:
                case UsageType.RE:
                    if (otherUsageType == UsageType.NONE
                        || otherUsageType == UsageType.RE)
                        return true;
                    break;
            }

            return (usageType == UsageType.B
                || usageType == UsageType.W
                || usageType == UsageType.X)
                && (otherUsageType == UsageType.O
                    || otherUsageType == UsageType.C
                    || otherUsageType == UsageType.CE);
        }

        /// <summary>
        /// O wins from either side. Otherwise C against CE resolves to CE, and NONE or RE against
        /// RE, C, CE, B, W or X resolves to the other value. For example, (NONE, B) gives B, (C,
        /// CE) gives CE, (RE, RE) gives RE, and a pair matching no rule gives usage1.
        /// </summary>
        public static UsageType GetSimplestUsage(UsageType usage1, UsageType usage2)
        {
            if (usage1 == UsageType.O) return usage1;
            if (usage2 == UsageType.O) return usage2;

            if (usage2 == UsageType.C && usage1 == UsageType.CE
                || (usage2 == UsageType.NONE || usage2 == UsageType.RE) &&
                (usage1 == UsageType.RE || usage1 == UsageType.C || usage1 == UsageType.CE || usage1 == UsageType.B ||
                 usage1 == UsageType.W || usage1 == UsageType.X)) return usage1;

            if (usage1 == UsageType.C && usage2 == UsageType.CE
                || (usage1 == UsageType.NONE || usage1 == UsageType.RE) &&
                (usage2 == UsageType.RE || usage2 == UsageType.C || usage2 == UsageType.CE || usage2 == UsageType.B ||
                 usage2 == UsageType.W || usage2 == UsageType.X)) return usage2;

            return usage1;
        }

        /// <summary>
        /// Only presence is compared: the result is false when exactly one side is NONE and true
        /// otherwise, so (O, X) counts as similar.
        /// </summary>
        public static bool IsSimilarUsage(UsageType usage1, UsageType usage2)
        {
            if (usage1 == UsageType.NONE && usage2 != UsageType.NONE ||
                usage1 != UsageType.NONE && usage2 == UsageType.NONE)
                return false;

            return true;
        }
    }
}
