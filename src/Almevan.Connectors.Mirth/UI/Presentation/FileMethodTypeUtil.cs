/*
 * Turns FileMethodType members into strings from the resources. GetValue reads
 * "namFileMethodType_" plus the member name, and GetDisplayName reads "lblFileMethodType_" plus
 * the same name. GetKVPs pairs each label with its member.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class FileMethodTypeUtil
    {
        public static string GetValue(this FileMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namFileMethodType_" + type);
        }

        public static string GetDisplayName(this FileMethodType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblFileMethodType_" + type);
        }

        public static List<KeyValuePair<string, FileMethodType>> GetKVPs()
        {
            // Builds one pair for each member that EnumUtil.GetAll returns.
            return EnumUtil.GetAll<FileMethodType>().Select(entry => new KeyValuePair<string, FileMethodType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
