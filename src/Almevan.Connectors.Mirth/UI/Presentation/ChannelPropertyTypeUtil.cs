/*
 * Looks up resource strings for ChannelPropertyType members and builds label/member pairs for UI
 * lists. Keys are a prefix joined to the member name, so the value of member X is read from
 * "namChannelPropertyType_X" and its label from "lblChannelPropertyType_X".
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ChannelPropertyTypeUtil
    {
        public static string GetValue(this ChannelPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namChannelPropertyType_" + type);
        }

        public static string GetDisplayName(this ChannelPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelPropertyType_" + type);
        }

        public static List<KeyValuePair<string, ChannelPropertyType>> GetKVPs()
        {
            // Each key is the label from GetDisplayName, paired with the enum member itself.
            return EnumUtil.GetAll<ChannelPropertyType>().Select(entry => new KeyValuePair<string, ChannelPropertyType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
