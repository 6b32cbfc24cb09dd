/*
 * Looks up PollingType resource strings, "namPollingType_" or "lblPollingType_" followed by the
 * member name, and builds label/member pairs for selection lists.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class PollingTypeUtil
    {
        public static string GetValue(this PollingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namPollingType_" + type);
        }

        public static string GetDisplayName(this PollingType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblPollingType_" + type);
        }

        public static List<KeyValuePair<string, PollingType>> GetKVPs()
        {
            // Each key is the label from GetDisplayName and each value is the enum member, with
            // one pair for each member from EnumUtil.GetAll.
            return EnumUtil.GetAll<PollingType>().Select(entry => new KeyValuePair<string, PollingType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
