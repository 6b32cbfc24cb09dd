/*
 * Looks up resource strings for ChannelPropertyType values, building each key from a prefix plus
 * the member name, and pairs the label strings with their values for list display.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class ChannelPropertyTypeUtil
    {
        public static string GetValue(this ChannelPropertyType type)
        {
            // type.ToString() yields the member name, so a value with no named member gives a
            // numeric key instead.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namChannelPropertyType_" + type.ToString());
        }

        public static string GetDisplayName(this ChannelPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelPropertyType_" + type.ToString());
        }

        public static List<KeyValuePair<string, ChannelPropertyType>> GetKVPs()
        {
            return EnumUtil.GetAll<ChannelPropertyType>().Select ( (entry) => 
            {
                return new KeyValuePair<string, ChannelPropertyType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
