/*
 * Gives FromChannelType members a resource value under namFromChannelType_ and a display label
 * under lblFromChannelType_, each keyed by member name; it builds no member list.
 */
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FromChannelTypeUtil
    {
        public static string GetValue(this FromChannelType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFromChannelType_" + type);
        }

        public static string GetDisplayName(this FromChannelType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFromChannelType_" + type);
        }
    }
}
