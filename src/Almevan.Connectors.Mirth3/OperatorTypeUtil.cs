using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="OperatorType"/>
	/// </summary>
	public static class OperatorTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namOperatorType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblOperatorType_" + type);
        }
        /// <summary>
        /// The Javascript representation used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetScriptValue(this OperatorType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "codOperatorType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, OperatorType>> GetKVPs()
        {
            return EnumUtil.GetAll<OperatorType>()
                           .Select(new Func<OperatorType, KeyValuePair<string, OperatorType>>((entry) => new KeyValuePair<string, OperatorType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
