using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Connectors.Mirth3.Resources;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
	/// Utility methods on <see cref="SortFileType"/>
	/// </summary>
	public static class SortFileTypeUtil
    {
        /// <summary>
        /// Value used for the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetValue(this SortFileType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "namSortFileType_" + type);
        }
        /// <summary>
        /// The displayable name of the specific element
        /// </summary>
        /// <param name="type">The specific element</param>
        public static string GetDisplayName(this SortFileType type)
        {
            return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblSortFileType_" + type);
        }
        /// <summary>
		/// Build a list of value mapped to their displayable name of the specific element
		/// </summary>
		public static List<KeyValuePair<string, SortFileType>> GetKVPs()
        {
            return EnumUtil.GetAll<SortFileType>()
                           .Select(new Func<SortFileType, KeyValuePair<string, SortFileType>>((entry) => new KeyValuePair<string, SortFileType>(entry.GetDisplayName(), entry)))
                           .ToList();
        }
    }
}
