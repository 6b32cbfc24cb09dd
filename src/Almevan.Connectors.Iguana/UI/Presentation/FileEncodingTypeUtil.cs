/*
 * Maps FileEncodingType members to resource strings and, unlike most sibling helpers, returns its
 * label-member pairs sorted by label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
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

        public static List<KeyValuePair<String, FileEncodingType>> GetKVPs()
        {
            var list = EnumUtil.GetAll<FileEncodingType>().Select(entry => new KeyValuePair<String, FileEncodingType>(GetDisplayName(entry), entry));   
            // OrderBy compares keys with the default string comparer, which is culture-sensitive,
            // and is stable, so equal labels keep their EnumUtil.GetAll order.
            return list.OrderBy(entry => entry.Key).ToList();
        }
    }
}
