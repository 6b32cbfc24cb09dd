/*
 * Maps FrameEncodingType members to resource strings and pairs each label with its member for UI
 * lists. Each resource key is a prefix ("nam" or "lbl"), then the type name and an underscore,
 * then the member name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class FrameEncodingTypeUtil
    {
        public static string GetValue(this FrameEncodingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFrameEncodingType_" + type);
        }

        public static string GetDisplayName(this FrameEncodingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFrameEncodingType_" + type);
        }

        public static List<KeyValuePair<string, FrameEncodingType>> GetKVPs()
        {
            // Builds a new list on every call.
            return EnumUtil.GetAll<FrameEncodingType>().Select(entry => new KeyValuePair<string, FrameEncodingType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
