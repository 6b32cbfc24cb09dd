/*
 * Maps WebServiceType values to localized display labels and builds label/value pair lists for all
 * values, for chosen values, or for all but chosen values. Each label is read under a resource key
 * made of lbl, the enum type name, an underscore and the value name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Resources;

namespace Almevan.Test.BusinessObject
{
    public static class WebServiceTypeUtil
    {
        public static string GetDisplayName(this WebServiceType type)
        {
            return Resource.ResourceManager.GetResource($"lbl{nameof(WebServiceType)}_{type}");
        }

        public static List<KeyValuePair<string, WebServiceType>> GetKeyValuePairs()
        {
            return GetKeyValuePairs(EnumUtil.GetAll<WebServiceType>().ToArray());
        }

        public static List<KeyValuePair<string, WebServiceType>> GetKeyValuePairs(params WebServiceType[] types)
        {
            // Pairs follow the order of the given array; an empty array yields an empty list.
            return types.Select(entry => new KeyValuePair<string, WebServiceType>(entry.GetDisplayName(), entry)).ToList();
        }

        public static List<KeyValuePair<string, WebServiceType>> GetKeyValuePairsExcept(params WebServiceType[] types)
        {
            // Except removes the given values and any repeats, keeping the order from GetAll.
            return GetKeyValuePairs(EnumUtil.GetAll<WebServiceType>().Except(types).ToArray());
        }
    }
}
