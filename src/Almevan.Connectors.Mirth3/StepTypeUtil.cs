using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="StepType"/>
	/// </summary>
	public static class StepTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this StepType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namStepType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this StepType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblStepType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, StepType>> GetKVPs()
        {
            return EnumUtil.GetAll<StepType>()
                           .Select(new Func<StepType, KeyValuePair<string, StepType>>((entry) => new KeyValuePair<string, StepType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
