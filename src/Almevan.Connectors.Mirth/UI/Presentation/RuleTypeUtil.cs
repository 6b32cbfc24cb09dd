/*
 * Maps RuleType members to resource strings, "namRuleType_" or "lblRuleType_" plus the member
 * name, and builds label/member pairs for UI lists.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class RuleTypeUtil
    {
        public static string GetValue(this RuleType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namRuleType_" + type);
        }

        public static string GetDisplayName(this RuleType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblRuleType_" + type);
        }

        public static List<KeyValuePair<string, RuleType>> GetKVPs()
        {
            // Builds a new list on each call, with one pair for each member from EnumUtil.GetAll,
            // keyed by label.
            return EnumUtil.GetAll<RuleType>().Select(entry => new KeyValuePair<string, RuleType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
