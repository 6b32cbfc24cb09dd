using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="StepScopeType"/>
	/// </summary>
	public static class StepScopeTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this StepScopeType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namStepScopeType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this StepScopeType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblStepScopeType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, StepScopeType>> GetKVPs()
        {
            return EnumUtil.GetAll<StepScopeType>()
                           .Select(new Func<StepScopeType, KeyValuePair<string, StepScopeType>>((entry) => new KeyValuePair<string, StepScopeType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
