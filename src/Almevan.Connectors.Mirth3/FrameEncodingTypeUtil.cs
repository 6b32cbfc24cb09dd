using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="FrameEncodingType"/>
	/// </summary>
	public static class FrameEncodingTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this FrameEncodingType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namFrameEncodingType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this FrameEncodingType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblFrameEncodingType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, FrameEncodingType>> GetKVPs()
        {
            return EnumUtil.GetAll<FrameEncodingType>()
                           .Select(new Func<FrameEncodingType, KeyValuePair<string, FrameEncodingType>>((entry) => new KeyValuePair<string, FrameEncodingType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
