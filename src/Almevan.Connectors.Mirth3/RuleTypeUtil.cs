using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="RuleType"/>
	/// </summary>
	public static class RuleTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this RuleType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namRuleType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this RuleType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblRuleType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, RuleType>> GetKVPs()
        {
            return EnumUtil.GetAll<RuleType>()
                           .Select(new Func<RuleType, KeyValuePair<string, RuleType>>((entry) => new KeyValuePair<string, RuleType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
