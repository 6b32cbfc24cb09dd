/*
 * Builds localized labels for FilterOperationType values by appending the enum's name to a
 * resource key prefix. Three overloads return label/value pairs: one for every value, one for a
 * chosen subset in caller order, and one for every value except those excluded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public static class FilterOperationTypeUtil
    {
        public static string GetDisplayName(this FilterOperationType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterOperationType_" + type);
        }

        public static string GetValidationFailedDisplayName(this FilterOperationType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterOperationType_ValidationFailed_" + type);
        }

        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairs()
        {
            var list = new List<KeyValuePair<string, FilterOperationType>>();
            foreach (FilterOperationType type in Enum.GetValues(typeof(FilterOperationType)))
            {
                list.Add(new KeyValuePair<string, FilterOperationType>(GetDisplayName(type), type));
            }
            return list;
        }

        /// <summary>
        /// Keeps the caller's order and any duplicates. A call with no arguments binds to the
        /// parameterless overload, while an explicitly empty array gives an empty list.
        /// </summary>
        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairs(params FilterOperationType[] types)
        {
            return types.Select(entry => new KeyValuePair<string, FilterOperationType>(GetDisplayName(entry), entry)).ToList();
        }

        public static List<KeyValuePair<string, FilterOperationType>> GetKeyValuePairsExcept(params FilterOperationType[] types)
        {
            // Except uses set semantics: it drops duplicates from the full list and ignores
            // excluded values that are not in it.
            return EnumUtil.GetAll<FilterOperationType>().Except(types).Select(entry => new KeyValuePair<string, FilterOperationType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
