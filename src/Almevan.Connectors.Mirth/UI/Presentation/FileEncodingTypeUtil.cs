/*
 * Looks up resource strings for FileEncodingType members and builds label/member pairs for
 * selection lists. Member X reads its value from "namFileEncodingType_X" and its label from
 * "lblFileEncodingType_X".
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class FileEncodingTypeUtil
    {
        public static string GetValue(this FileEncodingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileEncodingType_" + type);
        }

        public static string GetDisplayName(this FileEncodingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileEncodingType_" + type);
        }

        public static List<KeyValuePair<string, FileEncodingType>> GetKVPs()
        {
            // Each key is the label from GetDisplayName and each value is the enum member; a new
            // list is built on every call.
            return EnumUtil.GetAll<FileEncodingType>().Select(entry => new KeyValuePair<string, FileEncodingType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
