/*
 * Resolves FileFormatType members to a nam-prefixed resource value and an lbl-prefixed display
 * label, and builds one label-member pair for each member EnumUtil.GetAll returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FileFormatTypeUtil
    {
        public static string GetValue(this FileFormatType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileFormatType_" + type);
        }

        public static string GetDisplayName(this FileFormatType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileFormatType_" + type);
        }

        public static List<KeyValuePair<String, FileFormatType>> GetKVPs()
        {
            // ToList materializes the pairs, so each call performs fresh resource lookups and
            // returns a new list.
            return EnumUtil.GetAll<FileFormatType>().Select(entry => new KeyValuePair<String, FileFormatType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
