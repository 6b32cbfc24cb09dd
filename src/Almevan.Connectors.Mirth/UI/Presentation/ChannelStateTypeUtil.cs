/*
 * Resolves ChannelStateType members to resource strings and lists them as label/member pairs. Each
 * resource key is a prefix plus the member name: "nam" for GetValue and "lbl" for GetDisplayName.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ChannelStateTypeUtil
    {
        public static string GetValue(this ChannelStateType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namChannelStateType_" + type);
        }

        public static string GetDisplayName(this ChannelStateType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelStateType_" + type);
        }

        public static List<KeyValuePair<string, ChannelStateType>> GetKVPs()
        {
            // Builds one pair for each member that EnumUtil.GetAll returns, with the
            // GetDisplayName label as the key.
            return EnumUtil.GetAll<ChannelStateType>().Select(entry => new KeyValuePair<string, ChannelStateType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
