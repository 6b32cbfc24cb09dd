/*
 * Looks up FileMethodType resource strings by prefix and member name and returns label-to-value
 * pairs in the order EnumUtil.GetAll gives.
 */
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Connectors.Mirth3
{
    public static class FileMethodTypeUtil
    {
        public static string GetValue(this FileMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileMethodType_" + type.ToString());
        }
        public static string GetDisplayName(this FileMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileMethodType_" + type.ToString());
        }

        public static List<KeyValuePair<string, FileMethodType>> GetKVPs()
        {
            // The display label is the Key, so two values with the same label produce duplicate
            // keys, which a List allows.
            return EnumUtil.GetAll<FileMethodType>().Select((entry) =>
            {
                return new KeyValuePair<string, FileMethodType>(GetDisplayName(entry), entry);
            }).ToList();
        }
    }
}
