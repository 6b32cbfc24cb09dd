using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public static class FilterOperationTypeUtil
    {
        public static string GetDisplayName(this FilterOperationType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterOperationType_" + GetName(type));
        }

        public static string GetValidationFailedDisplayName(this FilterOperationType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterOperationType_ValidationFailed_" + GetName(type));
        }

        /// <summary>
        /// Gets the name of the operation, the first name declared for its value: an alias, the name another version
        /// uses, gives the name of its operation (ToString gives any name of the value).
        /// </summary>
        private static string GetName(FilterOperationType type)
        {
            return typeof(FilterOperationType).GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(p => (FilterOperationType)p.GetValue(null) == type)?.Name ?? type.ToString();
        }

        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairs()
        {
            var list = new List<KeyValuePair<string, FilterOperationType>>();
            foreach (FilterOperationType type in Enum.GetValues(typeof(FilterOperationType)).Cast<FilterOperationType>().Distinct())
            {
                list.Add(new KeyValuePair<string, FilterOperationType>(GetDisplayName(type), type));
            }
            return list;
        }

        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairs(params FilterOperationType[] types)
        {
            return types.Select(entry => new KeyValuePair<string, FilterOperationType>(GetDisplayName(entry), entry)).ToList();
        }

        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairsExcept(params FilterOperationType[] types)
        {
            return EnumUtil.GetAll<FilterOperationType>().Except(types).Select(entry => new KeyValuePair<string, FilterOperationType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
