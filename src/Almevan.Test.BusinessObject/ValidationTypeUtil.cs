/*
 * Maps ValidationType values to localized display labels and builds label/value pair lists for all
 * values, for chosen values, or for all but chosen values. Labels are looked up under resource
 * keys shaped lbl, then the enum type name, then an underscore and the value name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;

namespace Almevan.Test.BusinessObject
{
    public static class ValidationTypeUtil
    {
        public static string GetDisplayName(this ValidationType type)
        {
            return Resource.ResourceManager.GetResource($"lbl{nameof(ValidationType)}_{type}");
        }

        public static List<KeyValuePair<string, ValidationType>> GetKeyValuePairs()
        {
            return GetKeyValuePairs(EnumUtil.GetAll<ValidationType>().ToArray());
        }

        public static List<KeyValuePair<string, ValidationType>> GetKeyValuePairsExcept(params ValidationType[] types)
        {
            // Except drops the given values and any repeats, keeping GetAll's order.
            return GetKeyValuePairs(EnumUtil.GetAll<ValidationType>().Except(types).ToArray());
        }

        public static List<KeyValuePair<string, ValidationType>> GetKeyValuePairs(params ValidationType[] types)
        {
            // Pairs keep the order of the array passed in; an empty array gives an empty list.
            return types.Select(entry => new KeyValuePair<string, ValidationType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
