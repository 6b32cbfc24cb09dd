/*
 * Maps FileIDType members to resource strings keyed by a prefix plus the member name, and builds
 * label-member pairs from all members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FileIDTypeUtil
    {
        public static string GetValue(this FileIDType type)
        {
            // The explicit ToString gives the same key as the implicit concatenation in the
            // sibling helpers: the member name, or the number for a value with no named member.
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileIDType_" + type.ToString());
        }

        public static string GetDisplayName(this FileIDType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileIDType_" + type.ToString());
        }

        public static List<KeyValuePair<String, FileIDType>> GetKVPs()
        {
            return EnumUtil.GetAll<FileIDType>().Select(entry => new KeyValuePair<String, FileIDType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
