/*
 * Resolves ChannelStateType values to resource strings keyed by a "nam" or "lbl" prefix and the
 * member name, and builds label-to-value pairs for selection lists.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class ChannelStateTypeUtil
    {
        public static string GetValue(this ChannelStateType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namChannelStateType_" + type.ToString());
        }

        public static string GetDisplayName(this ChannelStateType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelStateType_" + type.ToString());
        }

        public static List<KeyValuePair<string, ChannelStateType>> GetKVPs()
        {
            // Pairs keep the order in which EnumUtil.GetAll yields the values, with the label as
            // Key and the enum value as Value.
            return EnumUtil.GetAll<ChannelStateType>().Select(entry =>
            {
                return new KeyValuePair<string, ChannelStateType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
