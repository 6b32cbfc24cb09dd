/*
 * Maps FileEncodingType values to "nam"- and "lbl"-prefixed resource strings and collects
 * label-to-value pairs for all values EnumUtil.GetAll yields.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class FileEncodingTypeUtil
    {
        public static string GetValue(this FileEncodingType type)
        {
            // The key is "namFileEncodingType_" plus the member name, so a member named X is
            // looked up as namFileEncodingType_X.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileEncodingType_" + type.ToString());
        }
        public static string GetDisplayName(this FileEncodingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileEncodingType_" + type.ToString());
        }

        public static List<KeyValuePair<string, FileEncodingType>> GetKVPs()
        {
            return EnumUtil.GetAll<FileEncodingType>().Select((entry) =>
            {
                return new KeyValuePair<string, FileEncodingType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
