/*
 * Maps ConditionType members to their resource value and label, and builds label/member pairs for
 * selection lists. Keys follow the pattern "namConditionType_" or "lblConditionType_" plus the
 * member name.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth.UI.Presentation.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public static class ConditionTypeUtil
    {
        /// <summary>
        /// RuleRuleBuilder.Equals stores this string in its Data, not the member name.
        /// </summary>
        public static string GetValue(this ConditionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "namConditionType_" + type);
        }
        
        public static string GetDisplayName(this ConditionType type)
        {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblConditionType_" + type);
        }
        
        public static List<KeyValuePair<string, ConditionType>> GetKVPs()
        {
            return EnumUtil.GetAll<ConditionType>().Select(entry => new KeyValuePair<string, ConditionType>(entry.GetDisplayName(), entry)).ToList();
        }
    }
}
