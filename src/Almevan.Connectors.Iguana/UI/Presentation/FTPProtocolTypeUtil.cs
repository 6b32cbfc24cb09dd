/*
 * Maps FTPProtocolType members to a resource value and a display label keyed by member name, and
 * lists all members paired with their labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Iguana.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public static class FTPProtocolTypeUtil
    {
        public static string GetValue(this FTPProtocolType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFTPProtocolType_" + type);
        }

        public static string GetDisplayName(this FTPProtocolType type)
        {
            // GetKVPs reuses this method, so list labels match what this returns for a single
            // member.
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFTPProtocolType_" + type);
        }

        public static List<KeyValuePair<String, FTPProtocolType>> GetKVPs()
        {
            return EnumUtil.GetAll<FTPProtocolType>().Select(entry => new KeyValuePair<String, FTPProtocolType>(GetDisplayName(entry), entry)).ToList();    
        }
    }
}
