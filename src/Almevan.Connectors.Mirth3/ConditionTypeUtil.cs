/*
 * Turns ConditionType values into resource strings, keyed by prefix and member name, and lists
 * label-to-value pairs for each value EnumUtil.GetAll returns.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class ConditionTypeUtil
    {
        public static string GetValue(this ConditionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConditionType_" + type.ToString());
        }
        public static string GetDisplayName(this ConditionType type)
        {
            // Uses the "lbl" key prefix while GetValue uses "nam", so the two strings come from
            // separate resource entries.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConditionType_" + type.ToString());
        }

        public static List<KeyValuePair<string, ConditionType>> GetKVPs()
        {
            return EnumUtil.GetAll<ConditionType>().Select ((entry) => 
            {
                return new KeyValuePair<string, ConditionType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
