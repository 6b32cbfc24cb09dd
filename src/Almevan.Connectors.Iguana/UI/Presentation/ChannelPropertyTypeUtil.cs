/*
 * Gives ChannelPropertyType members a display label read from resources under
 * lblChannelPropertyType_ plus the member name; only the label lookup is offered.
 */
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class ChannelPropertyTypeUtil
    {

        public static string GetDisplayName(this ChannelPropertyType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelPropertyType_" + type);
        }
    }
}
