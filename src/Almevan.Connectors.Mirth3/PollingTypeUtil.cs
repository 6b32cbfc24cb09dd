using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="PollingType"/>
	/// </summary>
	public static class PollingTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this PollingType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namPollingType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this PollingType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblPollingType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, PollingType>> GetKVPs()
        {
            return EnumUtil.GetAll<PollingType>()
                           .Select(new Func<PollingType, KeyValuePair<string, PollingType>>((entry) => new KeyValuePair<string, PollingType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
