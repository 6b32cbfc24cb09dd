/*
 * Looks up FTPOverrideType members in resources under namFTPOverrideType_ and lblFTPOverrideType_
 * keys, and builds a list pairing each localized label with its member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FTPOverrideTypeUtil
    {
        public static string GetValue(this FTPOverrideType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFTPOverrideType_" + type);
        }

        public static string GetDisplayName(this FTPOverrideType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFTPOverrideType_" + type);
        }

        public static List<KeyValuePair<String, FTPOverrideType>> GetKVPs()
        {
            // Two members sharing a label produce two pairs with equal keys; the list does not
            // merge them.
            return EnumUtil.GetAll<FTPOverrideType>().Select(entry => new KeyValuePair<String, FTPOverrideType>(GetDisplayName(entry), entry)).ToList();
        }
    }
}
