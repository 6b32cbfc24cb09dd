/*
 * Turns FilterIsType values into localized labels by appending the enum's name to a fixed resource
 * key prefix. It also pairs every value with its label.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    public static class FilterIsTypeUtil
    {
        public static string GetDisplayName(this FilterIsType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterIsType_" + type);
        }

        public static string GetValidationFailedDisplayName(this FilterIsType type)
        {
            return Resource.ResourceManager.GetResource("lblFilterIsType_ValidationFailed_" + type);
        }

        public static List<KeyValuePair<string, FilterIsType>> GetKeyValuePairs()
        {
            var list = new List<KeyValuePair<string, FilterIsType>>();
            // Enum.GetValues returns the values sorted by their numeric value, so the list follows
            // that order rather than declaration order.
            foreach (FilterIsType type in Enum.GetValues(typeof(FilterIsType)))
            {
                list.Add(new KeyValuePair<string, FilterIsType>(GetDisplayName(type), type));
            }
            return list;
        }
    }
}
